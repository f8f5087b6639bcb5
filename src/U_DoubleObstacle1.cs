/*
 * Slides an arm along its local up axis in Iteration equal steps, then reverses and steps back,
 * endlessly. Open tweens one step from the current body position. InitialiseOpen counts completed
 * steps and, after Iteration of them, flips the sign of Distance before the next Open. An AMP
 * trigger pauses the tween for AMPTime, and OnDisable turns Distance positive again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using UnityEngine;


[Serializable]
public class U_DoubleObstacle1 : MonoBehaviour
{
	public AudioClip In;

	public AudioClip Out;

	public AudioSource MyAudioSource;

	public float AMPTime;

	public float Speed;

	public float Distance;

	public float Delay;

	public int Iteration;

	public GameObject[] Fx_AMP;

	public int i;

	private Vector3 InitialePosition;

	public GameObject Arm;

	public Rigidbody2D RB;

	public JetpackXmlManager JetpackXmlManager;

	public U_DoubleObstacle1()
	{
		AMPTime = 4;
		Speed = 0.1f;
		Distance = 2;
		Iteration = 1;
		InitialePosition = Vector3.zero;
	}

	public virtual void Awake()
	{
		InitialePosition = Arm.transform.position;
	}

	public virtual void OnEnable()
	{
		RB.position = InitialePosition;
		i = 0;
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
		// Distance may be negative mid-cycle; forcing it positive makes the next enable start
		// moving along +up again.
		Distance = Math.Abs(Distance);
	}

	public virtual void Open()
	{
		MyAudioSource.Play();
		Vector2 position = RB.position;
		// Each step covers Distance / Iteration: Distance 2 with Iteration 4 moves 0.5 per step,
		// so four steps put the arm 2 units out and the negated Distance brings it back.
		float NewValue = Distance / Iteration;
		LeanTween.value(Arm, 0, NewValue, Speed).setOnUpdate(delegate(float a)
		{
			// position is captured before the tween starts, so each step is measured from where
			// the previous step ended.
			RB.MovePosition(position + (Vector2)(RB.transform.up * a));
		}).setEase(LeanTweenType.easeInOutCubic)
			.setOnComplete(InitialiseOpen);
	}

	public virtual void InitialiseOpen()
	{
		MyAudioSource.Stop();
		i++;
		if (i >= Iteration)
		{
			i = 0;
			Distance = -Distance;
			Open();
		}
		else
		{
			Open();
		}
	}

	public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "AMP")
		{
			for (int j = 0; j < Fx_AMP.Length; j++)
			{
				Fx_AMP[j].SetActive(true);
			}
			RB.position = InitialePosition;
			// Pausing rather than cancelling keeps the current step, so resume continues it from
			// its progress.
			LeanTween.pause(Arm);
			MyAudioSource.Stop();
			yield return new WaitForSeconds(AMPTime);
			for (int i = 0; i < Fx_AMP.Length; i++)
			{
				Fx_AMP[i].SetActive(false);
			}
			LeanTween.resume(Arm);
		}
	}
}
