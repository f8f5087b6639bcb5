/*
 * Every clip length, rolls Random.Range(0, Probability), which yields 0 to Probability minus 1,
 * and starts the idle ambient source only on a 0, fading its volume from 0 to 0.5 over 2 seconds;
 * Probability 4 gives a one-in-four chance per tick.
 */
using System;
using UnityEngine;

[Serializable]
public class Music : MonoBehaviour
{
	public AudioSource MyAmbiantSoundSource;
	public int Probability;
	public virtual void OnEnable()
	{
		MyAmbiantSoundSource.volume = 0;
		InvokeRepeating("Play",0,MyAmbiantSoundSource.clip.length);
	}

	public virtual void OnDisable()
	{
		CancelInvoke("Play");
	}

	public virtual void Play()
	{
		var Dice = UnityEngine.Random.Range(0,Probability);
		if(Dice == 0 && !MyAmbiantSoundSource.isPlaying)
		{
			MyAmbiantSoundSource.Play();
			LeanTween.value(gameObject,0,0.5f,2).setOnUpdate(UpdateVolume);
		}
	}

	public virtual void UpdateVolume(float NewValue)
	{
		MyAmbiantSoundSource.volume = NewValue;
	}
}
