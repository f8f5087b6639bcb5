/*
 * Drives an arm out along its local up axis in Iteration steps, then slides it back the full
 * Distance in one tween and restarts from the rest point. Open and Initialise loop through the
 * outward steps, Close returns the arm with the Out clip, and Replay resets it and calls Open
 * again. An AMP trigger cancels the motion and snaps the arm home for AMPTime before restarting
 * the cycle. OnDisable cancels the pending start and the tweens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using UnityEngine;


[Serializable]
public class U_Obstacle : MonoBehaviour
{
	public AudioClip In;

	public AudioClip Out;

	public AudioSource MyAudioSource;

	public float Time;

	public float Delay;

	public float Distance;

	public int Iteration;

	public GameObject[] Fx_AMP;

	public float AMPTime;

	public GameObject Arm;

	public LeanTweenType EaseType;

	public int i;

	public bool InitialisePiston;

	private Vector3 InitialePosition;

	private Rigidbody2D RB;

	public JetpackXmlManager JetpackXmlManager;

	public U_Obstacle()
	{
		Time = 0.5f;
		Distance = 2;
		Iteration = 1;
		AMPTime = 4;
		InitialePosition = Vector3.zero;
	}

	public virtual void Awake()
	{
		// The rest point comes from the arm's transform, and every Replay and AMP hit snaps the
		// arm back to it.
		InitialePosition = Arm.transform.position;
		RB = Arm.GetComponent<Rigidbody2D>();
	}

	public virtual void OnEnable()
	{
		i = 0;
		RB.position = InitialePosition;
		for (int j = 0; j < Fx_AMP.Length; j++)
		{
			Fx_AMP[j].SetActive(false);
		}
		Invoke("Open", Delay);
	}

	public virtual void OnDisable()
	{
		CancelInvoke("Open");
		LeanTween.cancel(Arm);
		Distance = Math.Abs(Distance);
	}

	public virtual void Open()
	{
		MyAudioSource.Play();
		Vector2 position = RB.position;
		// Each step spans Distance / Iteration over Time seconds: Distance 2 with Iteration 2
		// gives two 1-unit steps before Close returns the whole -2.
		LeanTween.value(Arm, 0, Distance / Iteration, Time).setOnUpdate(delegate(float a)
		{
			RB.MovePosition(position + (Vector2)(RB.transform.up * a));
		}).setEase(EaseType)
			.setOnComplete(Initialise);
	}

	public virtual void Initialise()
	{
		MyAudioSource.Stop();
		i++;
		if (i >= Iteration)
		{
			Close();
			return;
		}
		// Any tween left on the arm is cleared before the next step starts, so two tweens never
		// drive the body at once.
		LeanTween.cancel(Arm);
		Open();
	}

	public virtual void Close()
	{
		MyAudioSource.Stop();
		LeanTween.cancel(Arm);
		Vector2 position = RB.position;
		LeanTween.value(Arm, 0, -Distance, Time).setOnUpdate(delegate(float a)
		{
			RB.MovePosition(position + (Vector2)(RB.transform.up * a));
		}).setEase(EaseType)
			.setOnComplete(Replay);
		// Out plays during the return; Replay switches the clip back to In for the outward steps.
		MyAudioSource.clip = Out;
		MyAudioSource.Play();
	}

	public virtual void Replay()
	{
		MyAudioSource.Stop();
		MyAudioSource.clip = In;
		RB.position = InitialePosition;
		Open();
		// Open only schedules a tween, so resetting i afterwards still makes the new cycle count
		// its first step from zero.
		i = 0;
	}

	public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "AMP")
		{
			for (int j = 0; j < Fx_AMP.Length; j++)
			{
				Fx_AMP[j].SetActive(true);
			}
			MyAudioSource.Stop();
			LeanTween.cancel(Arm);
			RB.position = InitialePosition;
			// The flag is set before waiting and cleared when the restart runs, so when hits
			// overlap only the first coroutine to finish calls Open.
			InitialisePiston = true;
			yield return new WaitForSeconds(AMPTime);
			for (int i = 0; i < Fx_AMP.Length; i++)
			{
				Fx_AMP[i].SetActive(false);
			}
			if (InitialisePiston)
			{
				InitialisePiston = false;
				Open();
				this.i = 0;
			}
		}
	}
}
