/*
 * Moves a creature in pulses inside a rectangle and destroys it when it hits a trigger tagged
 * "Nuke". Each Translate runs a 0.4 second burst up to Speed, then a 0.6 second tween from 0 to a
 * fifth of Speed that calls Translate again. FixedUpdate moves the body along its up direction by
 * the current value. Each pulse calls Rotate, which turns it by a random angle while it is inside
 * the bounds and by 180 degrees once it leaves them.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class meduse : MonoBehaviour {

	public float Speed = 1;
	public LeanTweenType EaseType;
	private float Angle;
	private float TranslateValue;
	private bool LimitReached;
	private bool AngleAdded;
	public Transform LimitTopRight;
	public Transform LimitbuttomLeft;
	public GameObject DestroyCollisionFX;
	private Rigidbody2D RB;
	
	public virtual void OnEnable()
	{
		RB = GetComponent< Rigidbody2D >();
		Translate();
		var temp_Scale = UnityEngine.Random.Range(0.5f, 0.8f);
		transform.localScale = new Vector3(temp_Scale, temp_Scale, temp_Scale);
	}
	
	public virtual void OnDisable()
	{
		CancelInvoke("Translate");
		LeanTween.cancel(gameObject);
	}
	
	public virtual void Translate()
	{
		LeanTween.value(gameObject, 0, Speed, 0.4f).setOnUpdate((float NewValue) =>  TranslateValue = NewValue).setEase(LeanTweenType.easeOutSine);
		LeanTween.value(gameObject, 0, (Speed*0.2f), 0.6f).setOnUpdate((float NewValue) =>  TranslateValue = NewValue).setEase(EaseType).setDelay(0.4f).setOnComplete(Translate);
		Rotate();
	}
	
	public virtual void FixedUpdate()
	{
		RB.MovePosition(RB.position + (Vector2)((RB.transform.up*TranslateValue)* Time.deltaTime));
	}
	
	public virtual void Rotate()
	{
		// The 180 degree turn comes one pulse after the pulse that found it outside. AngleAdded
		// limits it to one turn until the creature is back inside.
		if (LimitReached && !AngleAdded) {
			RB.MoveRotation(RB.rotation-180);
			AngleAdded = true;
		}
		if (!(transform.localPosition.x <= LimitTopRight.localPosition.x)) LimitReached = true;
		else  if (!(transform.localPosition.x >= LimitbuttomLeft.localPosition.x)) LimitReached = true;
		else  if (!(transform.localPosition.y >= LimitbuttomLeft.localPosition.y)) LimitReached = true;
		else  if (!(transform.localPosition.y <= LimitTopRight.localPosition.y)) LimitReached = true;
		else {
			LimitReached = false;
			AngleAdded = false;
			// The integer Range gives whole degrees from -30 to 29. The turn starts after a 0.7
			// second delay and lasts 0.3 seconds, so it ends with the pulse.
			Angle = UnityEngine.Random.Range(-30, 30);
			LeanTween.value(gameObject, RB.rotation, (RB.rotation+Angle), 0.3f).setOnUpdate((float NewValue) => RB.MoveRotation(NewValue)).setDelay(0.7f);
		}
	}
	
	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Nuke") {
			GameObject tempFx = UnityEngine.Object.Instantiate(DestroyCollisionFX, transform.position, DestroyCollisionFX.transform.rotation);
			// The effect copy is destroyed after 2 seconds, while the creature itself is destroyed
			// at once.
			UnityEngine.Object.Destroy(tempFx, 2);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
