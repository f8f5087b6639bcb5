/*
 * Serializable data holder with a single public boolean flag, Connected.
 */
using System;
using UnityEngine;

[Serializable]
public class Facebook 
{
    public bool Connected;

}
