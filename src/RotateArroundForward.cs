/*
 * Spins the object a full turn about the z axis every OneLapTime seconds, looping after a
 * one-second delay, until it is disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateArroundForward : MonoBehaviour
{
    public float OneLapTime;

    public virtual void OnEnable()
    {
        LeanTween.rotateAround(gameObject, Vector3.forward, 360f, OneLapTime).setLoopClamp().setDelay(1f);
    }

    public virtual void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}
