/*
 * Spawns one copy of Sparks_FX at this object each time it is enabled. On each trigger contact
 * with a Metal-tagged collider, it plays that copy's particles and the assigned clip with a
 * 1-in-Probability chance.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using UnityEngine;


[Serializable]
public class metal_hit : MonoBehaviour
{
	public GameObject Sparks_FX;

	private AudioSource MyAudioSource;

	public AudioClip MyClip;

	public int Probability;

	private GameObject CloneFx;

	public metal_hit()
	{
		Probability = 3;
	}

	public virtual void OnEnable()
	{
		CloneFx = Instantiate(Sparks_FX, gameObject.transform.position, transform.rotation);
		MyAudioSource = CloneFx.GetComponent<AudioSource>();
		MyAudioSource.clip = MyClip;
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Metal")
		{
			// The integer Range excludes its maximum, so Probability 3 yields 0, 1 or 2, and
			// sparks play on about a third of hits.
			int Dice = UnityEngine.Random.Range(0, Probability);
			if (Dice == 0)
			{
				CloneFx.GetComponent<ParticleSystem>().Play();
				MyAudioSource.Play();
			}
		}
	}
}
