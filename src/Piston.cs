/*
 * Moves a 2D piston back and forth along its local up axis, using LeanTween tweens chained through
 * Invoke timers. OnEnable parks it Distance back from its rest point and schedules Close. Close
 * tweens it to rest and then schedules Open after DelayClose. Open tweens it back out, grows the
 * charge bar, and schedules Close after DelayOpen. An AMP trigger halts the cycle for AMPTime, and
 * OnDisable cancels the pending invokes and tweens so that a re-enabled piston starts fresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using UnityEngine;


[Serializable]
public class Piston : MonoBehaviour
{
	public GameObject Fx_AMP;

	public float ActionTime;

	public float Distance;

	public float StartDelayTime;

	public float DelayOpen;

	public float DelayClose;

	public float AMPTime;

	[NonSerialized]
	public static float PistonCloseTime;

	[NonSerialized]
	public static float PistonOpenTime;

	public GameObject PistonCharge;

	private Vector2 InitialePosition;

	public Rigidbody2D RB;

	public JetpackXmlManager JetpackXmlManager;

	public Piston()
	{
		ActionTime = 0.1f;
		Distance = 2;
		StartDelayTime = 1;
		DelayOpen = 1;
		DelayClose = 1;
		AMPTime = 4;
		InitialePosition = Vector2.zero;
	}

	public virtual void Awake()
	{
		RB = GetComponent<Rigidbody2D>();
		// The rest point is read in Awake, before OnEnable offsets the body; every tween positions
		// the piston relative to it.
		InitialePosition = RB.position;
	}

	public virtual void OnEnable()
	{
		RB.position = InitialePosition - (Vector2)(RB.transform.up * Distance);
		Vector3 localScale = PistonCharge.transform.localScale;
		localScale.y = 0;
		PistonCharge.transform.localScale = localScale;
		// These fields are static, so every Piston shares them and the last one enabled sets their
		// values.
		PistonCloseTime = DelayOpen;
		PistonOpenTime = DelayClose;
		Fx_AMP.SetActive(false);
		Invoke("Close", StartDelayTime);
	}

	public virtual void OnDisable()
	{
		CancelInvoke("Charger");
		CancelInvoke("Open");
		CancelInvoke("Close");
		LeanTween.cancel(gameObject);
	}

	public virtual void Close()
	{
		// Charging stops once closing begins; the bar keeps its height until Open resets it to
		// zero.
		CancelInvoke("Charger");
		// NewValue runs from 0 to Distance over ActionTime, so the offset Distance - NewValue
		// shrinks to zero and the piston ends exactly at rest.
		LeanTween.value(gameObject, 0, Distance, ActionTime).setOnUpdate(delegate(float NewValue)
		{
			RB.MovePosition(InitialePosition - (Vector2)(RB.transform.up * (Distance - NewValue)));
		}).setEase(LeanTweenType.easeInOutCubic)
			.setOnComplete((Action)delegate
			{
				Invoke("Open", DelayClose);
			});
	}

	public virtual void Charger()
	{
		Vector3 localScale = PistonCharge.transform.localScale;
		localScale.y = localScale.y + 0.2f;
		PistonCharge.transform.localScale = localScale;
	}

	public virtual void Open()
	{
		Vector3 localScale = PistonCharge.transform.localScale;
		localScale.y = 0;
		PistonCharge.transform.localScale = localScale;
		// Charger ticks every DelayOpen / 5 seconds and adds 0.2 to the bar's y scale each time.
		// With the defaults, Close arrives about 1.1 s later, after roughly six ticks.
		InvokeRepeating("Charger", 0, DelayOpen / 5);
		LeanTween.value(gameObject, 0, Distance, ActionTime).setOnUpdate(delegate(float NewValue)
		{
			RB.MovePosition(InitialePosition - (Vector2)(RB.transform.up * NewValue));
		}).setEase(LeanTweenType.easeInOutCubic)
			.setOnComplete((Action)delegate
			{
				Invoke("Close", DelayOpen);
			});
	}

	public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "AMP")
		{
			Fx_AMP.SetActive(true);
			// The tweens and every pending invoke (Charger, Open, Close) are cancelled; the cycle goes
			// on with Open from the rest point when the stun ends.
			LeanTween.cancel(gameObject);
			CancelInvoke();
			Vector3 localScale = PistonCharge.transform.localScale;
			localScale.y = 0;
			PistonCharge.transform.localScale = localScale;
			RB.position = InitialePosition;
			// Because the handler returns IEnumerator, Unity runs it as a coroutine, so this wait
			// pauses only the handler.
			yield return new WaitForSeconds(AMPTime);
			Fx_AMP.SetActive(false);
			Open();
		}
	}
}
