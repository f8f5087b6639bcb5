/*
 * Moves the object along x each physics step at 0.05 units per second times Multiplier.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class BackgroundScroll : MonoBehaviour
{
    public int Multiplier = 1;

    public virtual void FixedUpdate()
    {
        var temp = transform.position;
        // A negative Multiplier scrolls left.
        temp.x = transform.position.x + 0.05f * Time.deltaTime * Multiplier;
        transform.position = temp;
    }
}
