/*
 * On each enable, makes the logo transparent and loops a scale tween and a fade-in tween on it.
 * The loading message then gains one dot per second, six dots over six seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


[System.Serializable]
public class LoadScreen : MonoBehaviour {

    public LeanTweenType EaseType;

    public RectTransform DramezaLogo;
    public Text LoadingText;

    public void OnEnable (){
        Color LogoColor = DramezaLogo.GetComponent<Image>().color;
        LogoColor.a = 0;
        DramezaLogo.GetComponent<Image>().color = LogoColor;
        StartCoroutine(AnimateLogo());

    }

    public IEnumerator AnimateLogo (){
        // setLoopClamp restarts both tweens from their start values on every loop, so the pulse
        // keeps repeating while the screen is shown.
        LeanTween.scale(DramezaLogo, new Vector3(0.3f, 0.3f, 0.3f), 1).setLoopClamp().setEase(EaseType);
        LeanTween.alpha(DramezaLogo, 1, 1).setLoopClamp().setEase(LeanTweenType.easeOutSine);

        LoadingText.text = "Please Wait...\n Next world is being loaded !!!\n";
        yield return new WaitForSeconds(1);
        LoadingText.text += ".";
        yield return new WaitForSeconds(1);
        LoadingText.text += ".";
        yield return new WaitForSeconds(1);
        LoadingText.text += ".";
        yield return new WaitForSeconds(1);
        LoadingText.text += ".";
        yield return new WaitForSeconds(1);
        LoadingText.text += ".";
        yield return new WaitForSeconds(1);
        LoadingText.text += ".";
    }
}
