/*
 * Animates a UI window on enable and then hides it. If IsOpenWindow is set, FXGameObject is
 * squashed to scale (0.5, 0, 1); otherwise it shrinks to (0.1, 0.5, 1). Either way this takes 0.2
 * s while the window and its background fade out. On completion, Done restores full scale and
 * alpha and deactivates this object, so the next enable starts from a normal state.
 */
using System;
using UnityEngine;

[Serializable]
public class FXWindows : MonoBehaviour
{
    public GameObject FXGameObject;
    public GameObject FXBackground;
    public LeanTweenType EaseType;
    public bool IsOpenWindow;
    public FXWindows()
    {
    }

    public virtual void OnEnable()
    {
        if (IsOpenWindow)
        {
            FXOpen();
        }
        else
        {
            FXClose();
        }

    }

    public virtual void FXOpen()
    {
        LeanTween.scale(FXGameObject.GetComponent<RectTransform>(), new Vector3(0.5f, 0, 1), 0.2f).setEase(EaseType)
            .setOnComplete(() => { Done(); });
        LeanTween.alpha(FXGameObject.GetComponent<RectTransform>(), 0, 0.2f).setEase(EaseType);
        // The background fades in 0.1 s, half the window's time, so it disappears first.
        LeanTween.alpha(FXBackground.GetComponent<RectTransform>(), 0, 0.1f).setEase(EaseType);
    }

    public virtual void FXClose()
    {
        LeanTween.scale(FXGameObject.GetComponent<RectTransform>(), new Vector3(0.1f, 0.5f, 1), 0.2f).setEase(EaseType)
            .setOnComplete(() => { Done(); });
        LeanTween.alpha(FXGameObject.GetComponent<RectTransform>(), 0, 0.2f).setEase(EaseType);
        LeanTween.alpha(FXBackground.GetComponent<RectTransform>(), 0, 0.1f).setEase(EaseType);
    }

    public virtual void Done()
    {
        // The window is restored before SetActive(false), so it is at scale 1 and alpha 1 for the
        // next showing.
        FXGameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        Color tempcolor = FXGameObject.GetComponent<UnityEngine.UI.Image>().color;
        tempcolor.a = 1;
        FXGameObject.GetComponent<UnityEngine.UI.Image>().color = tempcolor;

        tempcolor = FXBackground.GetComponent<UnityEngine.UI.Image>().color;
        tempcolor.a = 1;
        FXBackground.GetComponent<UnityEngine.UI.Image>().color = tempcolor;

        gameObject.SetActive(false);
    }
}
