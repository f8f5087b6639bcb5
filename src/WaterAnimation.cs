using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class WaterAnimation : MonoBehaviour {

	public LeanTweenType EaseType;
	private AudioSource MyAudioSource;
	
	public virtual void OnEnable()
	{
		MyAudioSource = GetComponent< AudioSource >();
		// The three tweens ping-pong with the same 1 second period and ease, so alpha, width and
		// volume stay in step; those of an earlier enable are dropped first.
		LeanTween.cancel(gameObject);
		LeanTween.alpha(gameObject, 0.1f, 1).setEase(EaseType).setLoopPingPong();
		LeanTween.scaleX(gameObject, 0.2f, 1).setEase(EaseType).setLoopPingPong();
		LeanTween.value(gameObject, 0.5f, 0.2f, 1).setEase(EaseType).setLoopPingPong().setOnUpdate(UpdateVolume);
	}
	
	public virtual void UpdateVolume(float NewValue)
	{
		MyAudioSource.volume = NewValue;
	}
}
