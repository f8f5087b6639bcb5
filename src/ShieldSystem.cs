/*
 * Tracks whether the shield is up through IsShield and starts or stops its particle effect and
 * sound together; Initialise clears the flag without stopping the effect.
 */
using System;
using UnityEngine;
[Serializable]
public class ShieldSystem : MonoBehaviour
{
    public ParticleSystem ShieldFXOn;
    public bool IsShield;
    public JetpackXmlManager JetpackXmlManager;

    public virtual void Shield()
    {
        IsShield = true;
        ShieldFXOn.Play();
        ShieldFXOn.GetComponent<AudioSource>().Play();
    }

    public virtual void ShieldOff()
    {
        ShieldFXOn.Stop();
        ShieldFXOn.GetComponent<AudioSource>().Stop();
        IsShield = false;
    }

    public virtual void Initialise()
    {
        IsShield = false;
    }

}
