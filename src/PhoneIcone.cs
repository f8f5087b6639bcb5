/*
 * Runs two independent fade loops over four UI images: Icon1 and Icon2 alternate, and Icon3 and
 * Icon4 alternate, starting SwitchTime later. Each Appear tweens alpha to 1 over SwitchTime and
 * chains to its Disappear, which fades to 0 and chains to the partner's Appear, so the loops
 * continue until OnDisable cancels the tweens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PhoneIcone : MonoBehaviour
{
	public GameObject Icon1;
	public GameObject Icon2;
	public GameObject Icon3;
	public GameObject Icon4;
	public float SwitchTime;
	public virtual void OnEnable()
	{
		// All four alphas reset to 0 so each enable starts fully hidden, whatever alpha a
		// cancelled tween left behind.
		UnityEngine.Color color1 = Icon1.GetComponent<Image>().color;
		color1.a = 0;
		Icon1.GetComponent<Image>().color = color1;
		UnityEngine.Color color2 = Icon2.GetComponent<Image>().color;
		color2.a = 0;
		Icon2.GetComponent<Image>().color = color2;
		UnityEngine.Color color3 = Icon3.GetComponent<Image>().color;
		color3.a = 0;
		Icon3.GetComponent<Image>().color = color3;
		UnityEngine.Color color4 = Icon4.GetComponent<Image>().color;
		color4.a = 0;
		Icon4.GetComponent<Image>().color = color4;
		Icon1Appear();
		// With SwitchTime 1, Icon1 fades in over 0 to 1 s and out over 1 to 2 s while Icon3 fades
		// in over 1 to 2 s, which keeps the pairs one step apart.
		Invoke("Icon3Appear",SwitchTime);
	}

	public virtual void OnDisable()
	{
		LeanTween.cancel(Icon1);
		LeanTween.cancel(Icon2);
		LeanTween.cancel(Icon3);
		LeanTween.cancel(Icon4);
	}

	public virtual void Icon1Appear()
	{
		LeanTween.alpha(Icon1.GetComponent<RectTransform>(),1,SwitchTime).setOnComplete(Icon1Disappear);
	}

	public virtual void Icon2Appear()
	{
		LeanTween.alpha(Icon2.GetComponent<RectTransform>(),1,SwitchTime).setOnComplete(Icon2Disappear);
	}

	public virtual void Icon3Appear()
	{
		LeanTween.alpha(Icon3.GetComponent<RectTransform>(),1,SwitchTime).setOnComplete(Icon3Disappear);
	}

	public virtual void Icon4Appear()
	{
		LeanTween.alpha(Icon4.GetComponent<RectTransform>(),1,SwitchTime).setOnComplete(Icon4Disappear);
	}

	public virtual void Icon1Disappear()
	{
		LeanTween.alpha(Icon1.GetComponent<RectTransform>(),0,SwitchTime).setOnComplete(Icon2Appear);
	}

	public virtual void Icon2Disappear()
	{
		LeanTween.alpha(Icon2.GetComponent<RectTransform>(),0,SwitchTime).setOnComplete(Icon1Appear);
	}

	public virtual void Icon3Disappear()
	{
		LeanTween.alpha(Icon3.GetComponent<RectTransform>(),0,SwitchTime).setOnComplete(Icon4Appear);
	}

	public virtual void Icon4Disappear()
	{
		LeanTween.alpha(Icon4.GetComponent<RectTransform>(),0,SwitchTime).setOnComplete(Icon3Appear);
	}
}
