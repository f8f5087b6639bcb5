/*
 * Runs a spinning beacon: both glows pulse their alpha to 0 and back every 0.5 s, and MainLamp
 * turns a full circle every 2 s without end.
 */
using System;
using UnityEngine;

[Serializable]
public class EmergencyLamp : MonoBehaviour
{
    public GameObject MainLamp;
    public GameObject Glow1, Glow2;
    public bool InverseRotation;

    private int Multiplier;
    
    public EmergencyLamp()
    {
        Multiplier = 1;
    }
    
    public virtual void Start()
    {
        // True gives +360 per turn and false gives -360, which reverses the spin. This overrides
        // the constructor's default.
        Multiplier = InverseRotation ? 1 : -1;
        
        Run();
    }

    public virtual void Run()
    {
        LeanTween.alpha(Glow1, 0, 0.5f).setLoopPingPong();
        LeanTween.alpha(Glow2, 0, 0.5f).setLoopPingPong();
        LeanTween.rotateAround(MainLamp, Vector3.forward, 360 * Multiplier, 2f).setLoopClamp();
    }
}
