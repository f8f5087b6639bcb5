/*
 * Serializable data holder with two public integer counters, no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class Energy 
{
    public int EnergyUnits;
    public int Plotonium;
}
