/*
 * Sets each LineRenderer position once at start to the world position of the matching
 * LightningPoints object.
 */
using System;
using UnityEngine;


[Serializable]
public class GenericLightening : MonoBehaviour
{
    public GameObject[] LightningPoints;
    public LineRenderer LineRenderer;
    
    public virtual void Start()
    {
        for (int i = 0; i < LightningPoints.Length; i++)
        {
            LineRenderer.SetPosition(i, LightningPoints[i].transform.position);
        }
    }
}
