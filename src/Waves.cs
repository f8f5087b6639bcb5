/*
 * Emits a repeating expanding wave. ShootWave enables the collider and line and scales the Wave
 * object from zero to WaveMaxSize over OneWaveTime while fading it in. WaveFade then fades it out,
 * and ShootAgain hides it and schedules the next wave OneWaveTime later. An AMP trigger stops the
 * cycle and hides the wave for AMPTime, then fires a new one. OnEnable starts the first wave after
 * Delay, and OnDisable cancels it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using UnityEngine;


[Serializable]
public class Waves : MonoBehaviour
{
	public GameObject[] Fx_AMP;

	public float AMPTime;

	public GameObject Wave;

	public SpriteRenderer MyWaveSprite;

	public CircleCollider2D WaveCollision;

	public AudioSource MyAudioSource;

	public float Delay;

	public float OneWaveTime;

	public float WaveMaxSize;

	public JetpackXmlManager JetpackXmlManager;

	public Waves()
	{
		AMPTime = 4;
	}

	public virtual void OnEnable()
	{
		// Starting fully transparent keeps the sprite hidden during the initial Delay.
		Color color = MyWaveSprite.color;
		color.a = 0;
		MyWaveSprite.color = color;
		Invoke("ShootWave", Delay);
		for (int i = 0; i < Fx_AMP.Length; i++)
		{
			Fx_AMP[i].SetActive(false);
		}
	}

	public virtual void OnDisable()
	{
		CancelInvoke("ShootWave");
		LeanTween.cancel(Wave);
		WaveCollision.enabled = false;
		Wave.GetComponent<LineRenderer>().enabled = false;
	}

	public virtual void ShootWave()
	{
		MyAudioSource.Stop();
		WaveCollision.enabled = true;
		Wave.GetComponent<LineRenderer>().enabled = true;
		MyAudioSource.Play();
		Wave.transform.localScale = new Vector3(0, 0, 0);
		// Clearing leftover tweens first keeps a restarted wave from being driven by an older
		// scale or alpha tween.
		LeanTween.cancel(Wave);
		LeanTween.scale(Wave, new Vector3(WaveMaxSize, WaveMaxSize, 1), OneWaveTime);
		Color color = MyWaveSprite.color;
		color.a = 0;
		MyWaveSprite.color = color;
		// The fade-in takes 90% of OneWaveTime and WaveFade the remaining 10%. With OneWaveTime 2,
		// the wave brightens for 1.8 s, fades for 0.2 s, and then stays hidden 2 s before the next
		// one.
		LeanTween.alpha(Wave, 1, OneWaveTime * 0.9f).setOnComplete(WaveFade);
	}

	public virtual void WaveFade()
	{
		LeanTween.alpha(Wave, 0, OneWaveTime * 0.1f).setOnComplete(ShootAgain).setOnUpdate(delegate(float NewValue)
		{
			Wave.GetComponent<LineRenderer>().startColor = new Vector4(1, 1, 1, NewValue);
			Wave.GetComponent<LineRenderer>().endColor = new Vector4(1, 1, 1, NewValue);
		});
	}

	public virtual void ShootAgain()
	{
		WaveCollision.enabled = false;
		Wave.GetComponent<LineRenderer>().enabled = false;
		// The colors go back to opaque white, because the fade left them at alpha 0 and the next
		// wave's line would otherwise stay invisible.
		Wave.GetComponent<LineRenderer>().startColor = Color.white;
		Wave.GetComponent<LineRenderer>().endColor = Color.white;
		Invoke("ShootWave", OneWaveTime);
	}

	public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "AMP")
		{
			// The pending next wave is cancelled first, so the stun is not cut short by a
			// scheduled ShootWave.
			CancelInvoke("ShootWave");
			WaveCollision.enabled = false;
			LeanTween.cancel(Wave);
			Color color = MyWaveSprite.color;
			color.a = 0;
			MyWaveSprite.color = color;
			MyAudioSource.Stop();
			Wave.GetComponent<LineRenderer>().enabled = false;
			for (int j = 0; j < Fx_AMP.Length; j++)
			{
				Fx_AMP[j].SetActive(true);
			}
			yield return new WaitForSeconds(AMPTime);
			for (int i = 0; i < Fx_AMP.Length; i++)
			{
				Fx_AMP[i].SetActive(false);
			}
			ShootWave();
		}
	}
}
