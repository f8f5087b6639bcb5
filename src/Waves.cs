using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using UnityEngine;


/// <summary>
/// Repeatedly grows a wave ring from zero to WaveMaxSize and fades it; the collider is active only
/// while a wave is shown.
/// </summary>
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
		int num = 0;
		// Start invisible so nothing shows during the initial Delay.
		Color color = (Color)MyWaveSprite.color;
		float a = (float)num;
		Color color2 = default(Color);
		color2 = color;
		color2.a = a;
		Color color3 = (MyWaveSprite.color = color2);
		Invoke("ShootWave", Delay);
		int i = 0;
		int length = Fx_AMP.Length;
		while (i < length)
		{
			Fx_AMP[i].SetActive(false);
			i++;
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
		Wave.transform.localScale = new Vector3((float)0, (float)0, (float)0);
		LeanTween.cancel(Wave);
		// Growth takes the whole OneWaveTime, while fade-in uses 90% of it and fade-out the
		// remaining 10%.
		LeanTween.scale(Wave, new Vector3(WaveMaxSize, WaveMaxSize, (float)1), OneWaveTime);
		int num = 0;
		Color color = (Color)MyWaveSprite.color;
		float a = (float)num;
		Color color2 = default(Color);
		color2 = color;
		color2.a = a;
		Color color3 = (MyWaveSprite.color = color2);
		LeanTween.alpha(Wave, (float)1, OneWaveTime * 0.9f).setOnComplete((Action)WaveFade);
	}

	public virtual void WaveFade()
	{
		// The tween only drives the sprite alpha, so the line colours are copied from each update
		// value to fade alongside it.
		LeanTween.alpha(Wave, (float)0, OneWaveTime * 0.1f).setOnComplete((Action)ShootAgain).setOnUpdate((Action<float>)delegate(float NewValue)
		{
			Wave.GetComponent<LineRenderer>().startColor = new Vector4((float)1, (float)1, (float)1, NewValue);
			Wave.GetComponent<LineRenderer>().endColor = new Vector4((float)1, (float)1, (float)1, NewValue);
		});
	}

	public virtual void ShootAgain()
	{
		WaveCollision.enabled = false;
		Wave.GetComponent<LineRenderer>().enabled = false;
		Wave.GetComponent<LineRenderer>().startColor = Color.white;
		Wave.GetComponent<LineRenderer>().endColor = Color.white;
		// The gap between waves equals one wave duration.
		Invoke("ShootWave", OneWaveTime);
	}

	public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "AMP")
		{
			// Stops pending and running waves and hides the ring for the stun; the loop restarts
			// with ShootWave afterwards.
			CancelInvoke("ShootWave");
			WaveCollision.enabled = false;
			LeanTween.cancel(Wave);
			int num = 0;
			Color color = (Color)MyWaveSprite.color;
			float a = (float)num;
			Color color2 = default(Color);
			color2 = color;
			color2.a = a;
			Color color3 = (MyWaveSprite.color = color2);
			MyAudioSource.Stop();
			Wave.GetComponent<LineRenderer>().enabled = false;
			int j = 0;
			int length = Fx_AMP.Length;
			while (j < length)
			{
				Fx_AMP[j].SetActive(true);
				j++;
			}
			yield return new WaitForSeconds(AMPTime);
			int i = 0;
			int length2 = Fx_AMP.Length;
			while (i < length2)
			{
				Fx_AMP[i].SetActive(false);
				i++;
			}
			ShootWave();
		}
	}

	public virtual void Main()
	{
	}
}
