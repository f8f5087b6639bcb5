/*
 * Turns a Rigidbody2D by Speed degrees each physics step, in reverse when Inverse is set; Inverse
 * is read only once, in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class RotatedObstacles : MonoBehaviour
{
    public float Speed;

    public bool Inverse;

    private Rigidbody2D CircleRB;

    private int Multiplier;

    public virtual void Awake()
    {
        CircleRB = GetComponent<Rigidbody2D>();
        Multiplier = ((!Inverse) ? 1 : (-1));
    }

    public virtual void FixedUpdate()
    {
        CircleRB.MoveRotation(CircleRB.rotation + Multiplier * Speed);
    }
}
