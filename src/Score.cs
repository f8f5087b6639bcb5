/*
 * Serializable data holder with two public integers, Grade and BestAltitude.
 */
using System;
using UnityEngine;

[Serializable]
public class Score 
{
    public int Grade;
    public int BestAltitude;
}
