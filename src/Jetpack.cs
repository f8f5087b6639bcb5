/*
 * Serializable data holder pairing a boolean flag with a float progress value.
 */
using System;
using UnityEngine;

[Serializable]
public class Jetpack 
{
    public bool PurchaseStat;
    public float Progress;
}
