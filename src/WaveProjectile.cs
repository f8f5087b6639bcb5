using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class WaveProjectile : MonoBehaviour {

	public GameObject Fx_Enable;
	public GameObject Fx_Disable;
	private GameObject Fx_EnableClone;
	private GameObject Fx_DisableClone;
	private Rigidbody2D RB;
	public float LifeTime;
	public float Speed;
	
	/// <summary>
	/// The effect clones are made once per projectile and reused, not created on each hit.
	/// </summary>
	public virtual void Awake()
	{
		Fx_EnableClone = UnityEngine.Object.Instantiate(Fx_Enable, transform.position, transform.rotation);
		Fx_DisableClone = UnityEngine.Object.Instantiate(Fx_Disable, transform.position, transform.rotation);
	}
	
	public virtual void OnEnable()
	{
		RB = GetComponent< Rigidbody2D >();
		Fx_EnableClone.transform.position = transform.position;
		Fx_EnableClone.transform.rotation = transform.rotation;
		Fx_EnableClone.SetActive(true);
		transform.localScale = new Vector3(1, 1, 1);
		// The projectile turns itself off after LifeTime seconds, which returns it to the
		// emitter's pool.
		Invoke("TurnOff", LifeTime);
	}
	
	public virtual void FixedUpdate()
	{
		RB.MovePosition(RB.position + (Vector2)((RB.transform.up*Speed)* Time.deltaTime));
	}
	
	public virtual void TurnOff()
	{
		// A hit comes before LifeTime, so its pending TurnOff would cut the next use short.
		CancelInvoke("TurnOff");
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The disable effect is hidden 2 seconds after the hit, by a tween on the effect itself, since
	/// the projectile's own coroutines stop once it is off.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Nuke") {
			// The projectile is deactivated first and the effect is placed where it stopped.
			TurnOff();
			Fx_DisableClone.transform.position = transform.position;
			Fx_DisableClone.transform.rotation = transform.rotation;
			Fx_DisableClone.SetActive(true);
			LeanTween.value(Fx_DisableClone, 0f, 1f, 2f).setOnComplete(() => Fx_DisableClone.SetActive(false));
		}
		yield break;
	}
}
