/*
 * Swings a hinge by driving its motor speed between -AnimationIntensity and AnimationIntensity in
 * an endless ping-pong, half a second per leg.
 */
using System;
using UnityEngine;

[Serializable]
public class RopeAnimation : MonoBehaviour
{
    public int AnimationIntensity;

    public HingeJoint2D MyHingeJoint2D;

    public virtual void OnEnable()
    {
        MyHingeJoint2D = GetComponent<HingeJoint2D>();
        Animate();
    }

    public virtual void Animate()
    {
        // The looping tween of an earlier enable is dropped first.
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, -AnimationIntensity, AnimationIntensity, 0.5f).setOnUpdate(delegate(float NewValue)
        {
            // The cast truncates toward zero, so 12.7 becomes 12.
            UpdateMotorSpeed((int)NewValue);
        }).setLoopPingPong();
    }

    public virtual void UpdateMotorSpeed(int NewValue)
    {
        // JointMotor2D is a struct, so the copy must be assigned back for the change to apply.
        JointMotor2D motor = MyHingeJoint2D.motor;
        motor.motorSpeed = NewValue;
        MyHingeJoint2D.motor = motor;
    }
}
