/*
 * Every time the object is enabled, plays its child particle effect, fades the attached text in
 * and back out, and plays a sound shortly after. It then disables its own object, so the next
 * enable replays the whole sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Object = UnityEngine.Object;

[Serializable]
public class CommentFX : MonoBehaviour
{
    private ParticleSystem CommentParticles;
    private TMP_Text CommentText;
    
    public virtual void Awake()
    {
        CommentText = GetComponent<TMP_Text>();
        // Needs a child named "CommentFX" that has a ParticleSystem; the text starts fully
        // transparent.
        CommentParticles = CommentText.gameObject.transform.Find("CommentFX").GetComponent<ParticleSystem>();
        var temp = CommentText.color;
        temp.a = 0;
        CommentText.color = temp;
    }

    public virtual void OnEnable()
    {
        // Stops an unfinished fade from an earlier enable before a new one starts.
        LeanTween.cancel(CommentText.gameObject);
        StartCoroutine(Play());
    }

    public virtual IEnumerator Play()
    {
        CommentParticles.Play();
        // After a 1 s delay, alpha goes from 0 to 1 over 0.5 s and ping-pongs back, then the
        // object hides itself.
        LeanTween.value(CommentText.gameObject, 0f, 1f, 0.5f).setDelay(1)
            .setLoopPingPong(1)
            .setOnUpdate(delegate(float NewValue)
                {
                    var temp = CommentText.color;
                    temp.a = NewValue;
                    CommentText.color = temp;
            }).setOnComplete((Action)delegate { CommentText.gameObject.SetActive(false); });
        // The sound starts 0.7 s in, before the fade begins.
        yield return new WaitForSeconds(0.7f);
        GetComponent<AudioSource>().Play();
    }
}
