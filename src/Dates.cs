/*
 * Serializable container holding two DateTime values as plain public fields.
 */
using System;
using UnityEngine;

[Serializable]
public class Dates 
{
    public DateTime SpinsInitialeTime;
    public DateTime FirstLaunchTime;
}
