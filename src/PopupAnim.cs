/*
 * Popup whose OnEnable asks PopupManager for permission and whose OnDisable tells it the way is
 * cleared. Appear optionally blurs the main camera, plays a sound, shows the background and scales
 * MessageBox up over 0.3 seconds; Disappear scales it back down and then deactivates the whole
 * popup, which in turn fires OnDisable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PopupAnim : MonoBehaviour
{
	public LeanTweenType EaseType;
	public GameObject MessageBox;
	public GameObject PopupBackground;
	private GraphicRaycaster RayCast;
	public bool BlurBackground;
	private UnityStandardAssets.ImageEffects.BlurOptimized BlurScript;
	public GameObject PopupManager;
	public virtual void Awake()
	{
		BlurScript = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
		RayCast = GetComponent<GraphicRaycaster>();
		MessageBox.transform.localScale = new Vector3(0,0,0);
		MessageBox.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
		// Input stays off until AppearFinish, so buttons can't be clicked while the box is still
		// growing or shrinking.
		RayCast.enabled = false;
	}

	public virtual void OnEnable()
	{
		PopupManager.SendMessage("AskPermission",gameObject);
	}

	public virtual void OnDisable()
	{
		if(PopupManager != null)
		{
			PopupManager.SendMessage("WayCleared");
		}
		LeanTween.cancel(MessageBox);
	}

	public virtual void Appear()
	{
		if(BlurBackground && !BlurScript.enabled)
		{
			BlurScript.enabled = true;
		}
		GetComponent<AudioSource>().Play();
		PopupBackground.SetActive(true);
		LeanTween.scale(MessageBox,new Vector3(1,1,1),0.3f).setEase(EaseType).setOnComplete(AppearFinish);
	}

	public virtual void Disappear()
	{
		if(BlurBackground && BlurScript.enabled)
		{
			BlurScript.enabled = false;
		}
		// Cancelling first stops an unfinished Appear tween from completing and re-enabling input
		// after the shrink has started.
		LeanTween.cancel(MessageBox);
		LeanTween.scale(MessageBox,new Vector3(0,0,0),0.3f).setEase(EaseType).setOnComplete(() => 
			{
				MessageBox.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
				RayCast.enabled = false;
				PopupBackground.SetActive(false);
				gameObject.SetActive(false);
			});
	}

	public virtual void AppearFinish()
	{
		RayCast.enabled = true;
	}
}
