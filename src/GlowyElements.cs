/*
 * Makes a sprite glow by fading its alpha to 0 and back forever, Duration seconds each way (2 by
 * default).
 */
using System;
using UnityEngine;

[Serializable]
public class GlowyElements : MonoBehaviour
{
    public float Duration;
    public LeanTweenType EaseType;

    public GlowyElements()
    {
        Duration = 2;
    }
    
    public virtual void Start()
    {
        Glow();
    }
    

    public virtual void Glow()
    {
        LeanTween.alpha(gameObject, 0, Duration).setEase(EaseType).setLoopPingPong();
    }
}
