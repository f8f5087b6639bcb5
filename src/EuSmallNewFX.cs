/*
 * Plays a three-frame sprite flip when enabled. Sprite1 shows first, Sprite2 after 0.1 s and
 * Sprite3 after another 0.1 s, then the object deactivates 0.2 s later, 0.4 s in all. Deactivation
 * stops the coroutine, and each enable restarts it from the first frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EuSmallNewFX : MonoBehaviour
{
    public Sprite Sprite1;
    public Sprite Sprite2;
    public Sprite Sprite3;
    public SpriteRenderer MySprireRenderer;
    
    public virtual void OnEnable()
    {
        StartCoroutine(Animate());
    }

    public virtual IEnumerator Animate()
    {
        MySprireRenderer.sprite = Sprite1;
        yield return new WaitForSeconds(0.1f);
        MySprireRenderer.sprite = Sprite2;
        yield return new WaitForSeconds(0.1f);
        MySprireRenderer.sprite = Sprite3;
        yield return new WaitForSeconds(0.2f);
        Desactivate();
    }

    public virtual void MoveFade()
    {
        // Alpha is set to 1 first, so the 1 s fade always starts fully opaque.
        Color tempColor = MySprireRenderer.color;
        tempColor.a = 1;
        MySprireRenderer.color = tempColor; 
        LeanTween.alpha(gameObject, 0, 1);
    }

    public virtual void Desactivate()
    {
        gameObject.SetActive(false);
    }
}
