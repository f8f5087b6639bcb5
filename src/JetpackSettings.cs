/*
 * Drives jetpack audio. Boost start and stop glide the engine pitch and the trail volume over one
 * second. PlayerSound plays the take-off clip and then the flying clip.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class JetpackSettings : MonoBehaviour {

	public ControlSystem ControlSystem;

	public AudioSource MyAudioSource;
	public AudioSource TrailAudioSource;
	public AudioClip TakeOffSound;
	public AudioClip AutoFlyingSound;

	public JetpackXmlManager JetpackXmlManager;

	public  void BoostUseStart () {
		// Cancelling every tween on both audio objects first stops an opposite ramp that is still
		// running from fighting the new one. The new ramp starts from the current pitch or volume,
		// so a half-finished change carries on smoothly.
		LeanTween.cancel(MyAudioSource.gameObject);
		LeanTween.cancel(TrailAudioSource.gameObject);
		LeanTween.value(MyAudioSource.gameObject,MyAudioSource.pitch,3,1).setOnUpdate((float NewValue) => {MyAudioSource.pitch=NewValue;});
		LeanTween.value(TrailAudioSource.gameObject,TrailAudioSource.volume,1,1).setOnUpdate((float NewValue) => {TrailAudioSource.volume=NewValue;});

	}

	public  void BoostUseStop () {
		LeanTween.cancel(MyAudioSource.gameObject);
		LeanTween.cancel(TrailAudioSource.gameObject);
		LeanTween.value(MyAudioSource.gameObject,MyAudioSource.pitch,1,1).setOnUpdate((float NewValue) => {MyAudioSource.pitch=NewValue;});
		LeanTween.value(TrailAudioSource.gameObject,TrailAudioSource.volume,0,1).setOnUpdate((float NewValue) => {TrailAudioSource.volume=NewValue;});
	}

	/// <summary>
	/// Runs as a coroutine and waits the take-off clip's full length before switching to the flying
	/// clip.
	/// </summary>
	public  IEnumerator  PlayerSound () {
		MyAudioSource.clip=TakeOffSound;
		MyAudioSource.Play();
		yield return new WaitForSeconds(TakeOffSound.length);
		MyAudioSource.clip=AutoFlyingSound;
		MyAudioSource.Play();
	}
}
