using System;
using UnityEngine;

[Serializable]
public class GalaxyAnimation : MonoBehaviour
{
    public GameObject Galaxy1, Galaxy2;
    public float StarsTime;

    public virtual void OnEnable()
    {
        Galaxy();
    }

    public virtual void Galaxy()
    {
        // Galaxy1 turns faster, taking 60% of StarsTime per full turn. The turns of an earlier
        // enable are dropped first.
        LeanTween.cancel(Galaxy1);
        LeanTween.cancel(Galaxy2);
        LeanTween.rotateAroundLocal(Galaxy1, Vector3.forward, 360, StarsTime*0.6f).setLoopClamp();
        LeanTween.rotateAroundLocal(Galaxy2, Vector3.forward, 360, StarsTime).setLoopClamp();
    }
}
