/*
 * Holds the save's settings; NumberOfPlays grows with each main-menu opening.
 */
using System;
using UnityEngine;

[Serializable]
public class Settings
{
    public int Language;
    public int NumberOfPlays;
    public bool Rated;
    public int SpinVideoAdsLeft;
}
