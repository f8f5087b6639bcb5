/*
 * Plays a one-shot pop on enable: an invisible, zero-scale sprite grows to 0.8 over 1 s. Its alpha
 * reaches 0.3 by 0.8 s and fades to 0 by 1 s, then Initialise deactivates the object.
 */
using System;
using UnityEngine;

[Serializable]
public class EUSimpleFx : MonoBehaviour
{
    public virtual void OnEnable()
    {
        Color tempColor = gameObject.GetComponent<SpriteRenderer>().color;
        tempColor.a = 0;
        gameObject.GetComponent<SpriteRenderer>().color = tempColor; 
	    
        gameObject.transform.localScale = new Vector3(0,0,0);
        LeanTween.scale(gameObject, new Vector3(0.8f,0.8f,0.8f), 1);
        LeanTween.alpha(gameObject, 0.3f, 0.8f);
        LeanTween.alpha(gameObject, 0, 0.2f).setDelay(0.8f).setOnComplete(Initialise);
    }

    public virtual void Initialise()
    {
        gameObject.SetActive(false);
    }
}
