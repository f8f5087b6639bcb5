/*
 * Slides a texture in from off-screen left to the screen centre over one second with an ease-out
 * curve, using the immediate-mode GUI.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class OldGUISlideImageIn : MonoBehaviour
{
    public Texture2D grumpy;
    LTRect grumpyRect;

    public virtual void Start()
    {
        // spawn off screen left by setting x to negative:
        grumpyRect = new LTRect(-grumpy.width, 
                                .5f*Screen.height-grumpy.height/2f, 
                                grumpy.width, grumpy.height);
        
        // The tween changes grumpyRect in place and OnGUI draws from it, so the slide shows
        // without further code, while y stays at vertical centre.
        LeanTween.move(grumpyRect,
                       new Vector2(.5f*Screen.width-grumpy.width/2f, grumpyRect.rect.y), 
                       1f).setEase(LeanTweenType.easeOutQuad);
    }

    public virtual void OnGUI()
    {
        GUI.DrawTexture(grumpyRect.rect, grumpy);
    }
}
