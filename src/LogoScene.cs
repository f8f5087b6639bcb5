/*
 * Fades the object's RectTransform alpha to 1 over two seconds, using the chosen ease.
 */
using UnityEngine;

[System.Serializable]
public class LogoScene : MonoBehaviour {
    public LeanTweenType EaseType;

    public void Start (){
        LeanTween.alpha(gameObject.GetComponent<RectTransform>(), 1, 2).setEase(EaseType);
	}
}
