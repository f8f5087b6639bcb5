/*
 * Fades the swipe icon in over one second on enable. Inactive restarts a five-second delay before
 * the next fade-in, and Disappear fades the icon out.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class SwipIcones : MonoBehaviour {

	public GameObject SwipIcon1;
	
	public virtual void OnEnable()
	{
		Appear();
	}
	
	public virtual void Appear()
	{
		LeanTween .alpha(SwipIcon1.GetComponent< RectTransform >(), 1f, 1f);
	}
	
	public virtual void Disappear()
	{
		LeanTween .alpha(SwipIcon1.GetComponent< RectTransform >(), 0, 1f);
	}
	
	public virtual void Inactive()
	{
		CancelInvoke("Appear");
		Invoke("Appear", 5);
	}
}
