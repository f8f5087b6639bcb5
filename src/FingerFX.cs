/*
 * Pulses a UI element by ping-ponging its scale between 1.5 and 70% of that, 1.05, each second.
 * Disabling cancels the loop.
 */
using System;
using UnityEngine;

[Serializable]
public class FingerFX : MonoBehaviour
{
    public LeanTweenType EaseType;

    public virtual void OnEnable()
    {
        // Resetting here keeps the pulse target at 1.05 on each enable.
        gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
        Animate();
    }

    public virtual void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }

    public virtual void Animate()
    {
        LeanTween.scale(gameObject.GetComponent<RectTransform>(),gameObject.GetComponent<RectTransform>().localScale * 0.7f, 1).setEase(EaseType).setLoopPingPong();
    }
}
