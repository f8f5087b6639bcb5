/*
 * Makes a UI panel clickable and can blur the main camera while the panel is shown. Disappear
 * sends TransitionEnter to the main camera, hides the panel, turns off clicks and removes the
 * blur.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class UiAnimation : MonoBehaviour {

	private UnityEngine.UI.GraphicRaycaster RayCast;
	public bool BlurBackground;
	private UnityStandardAssets.ImageEffects.BlurOptimized BlurScript;
	
	public virtual void Awake()
	{
		BlurScript = Camera.main.GetComponent< BlurOptimized >();
		RayCast = GetComponent< UnityEngine.UI.GraphicRaycaster >();
		// Raycasting stays off until OnEnable calls Appear.
		RayCast.enabled = false;
	}
	
	public virtual void OnEnable()
	{
		Appear();
	}
	
	public virtual void Appear()
	{
		RayCast.enabled = true;
		if (BlurBackground && !BlurScript.enabled) BlurScript.enabled = true;
	}
	
	public virtual void Disappear()
	{
		Camera.main.SendMessage("TransitionEnter");
		gameObject.SetActive(false);
		RayCast.enabled = false;
		if (BlurBackground && BlurScript.enabled) BlurScript.enabled = false;
	}
}
