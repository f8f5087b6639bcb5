/*
 * Spins the object a full turn about the y axis every OneLapTime seconds, looping from enable
 * until disable.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateArroundUp : MonoBehaviour
{
    public float OneLapTime;

    public virtual void OnEnable()
    {
        LeanTween.rotateAround(gameObject, Vector3.up, 360f, OneLapTime).setLoopClamp();
    }

    public virtual void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}
