/*
 * Shows a sprite label that rises and fades, then hides its own object. OnEnable resets the label
 * to full alpha at its local origin. FX sets the sprite and colour, moves the label to local Y 5
 * over 1.5 s and fades it over 1 s.
 */
using System;
using UnityEngine;

[Serializable]
public class EUBonusFx : MonoBehaviour
{
    public GameObject TextFX;
    public Color TextColor;
    
    public virtual void OnEnable()
    {
        Color tempColor = TextFX.GetComponent<SpriteRenderer>().color;
        tempColor.a = 1;
        TextFX.GetComponent<SpriteRenderer>().color = tempColor; 
	    
        TextFX.transform.localPosition = new Vector3(0,0,0);
    }

    public virtual void FX(Sprite NewSprite)
    {
        TextFX.GetComponent<SpriteRenderer>().sprite = NewSprite;
        // The label's alpha now comes from TextColor, so the fade starts from that value and not
        // from 1.
        TextFX.GetComponent<SpriteRenderer>().color = TextColor;
        
        LeanTween.moveLocalY(TextFX, 5, 1.5f).setOnComplete(Desactivate);
        LeanTween.alpha(TextFX, 0, 1);
    }

    public virtual void Desactivate()
    {
        gameObject.SetActive(false);
    }
}
