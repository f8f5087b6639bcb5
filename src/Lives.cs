/*
 * Serializable data holder with one public integer counting lives.
 */
using System;
using UnityEngine;

[Serializable]
public class Lives
{
    public int NumberOfLives;
}
