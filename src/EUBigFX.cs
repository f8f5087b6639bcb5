/*
 * Gives an object a short push along its own up direction, then makes it a magnet. TriggerThis
 * tweens a speed from 0 to 5 over 0.2 s and moves the Rigidbody2D by it each frame. On completion,
 * MoveToTarget adds IsMagnet if it is missing.
 */
using System;
using UnityEngine;

[Serializable]
public class EUBigFX : MonoBehaviour
{
    public LeanTweenType EaseType;
    private Rigidbody2D RB;

    public virtual void OnEnable()
    {
        RB = GetComponent<Rigidbody2D>();
    }

    public virtual void TriggerThis()
    {
        LeanTween.value(gameObject, 0, 5, 0.2f).setOnUpdate((float NewValue) =>
        {
            RB.MovePosition(RB.position + (Vector2)(transform.up * NewValue * Time.deltaTime));
        }).setEase(EaseType).setOnComplete(MoveToTarget);
    }

    public virtual void MoveToTarget()
    {
        if (gameObject.GetComponent<IsMagnet>() == null)
        {
            gameObject.AddComponent<IsMagnet>();
        }
    }
}
