/*
 * Pooled projectile that moves along its up axis at Speed each physics step and deactivates after
 * LifeTime or on hitting a Nuke, Rock, Metal, Tree or CheckPoint object. It owns one spawn-effect
 * instance and one impact-effect instance, created in Awake and repositioned and reactivated on
 * each use rather than instantiated again.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileCollision : MonoBehaviour
{
	public GameObject Fx_Enable;
	public GameObject Fx_Disable;
	private GameObject Fx_EnableClone;
	private GameObject Fx_DisableClone;
	private Rigidbody2D RB;
	private AudioSource ProjectileAudioSource;
	public float LifeTime;
	public float Speed;
	public virtual void Awake()
	{
		Fx_EnableClone = UnityEngine.Object.Instantiate(Fx_Enable, transform.position, transform.rotation);
		Fx_DisableClone = UnityEngine.Object.Instantiate(Fx_Disable, transform.position, transform.rotation);
	}

	public virtual void OnEnable()
	{
		ProjectileAudioSource = GetComponent<AudioSource>();
		RB = GetComponent<Rigidbody2D>();
		Fx_EnableClone.transform.position = transform.position;
		Fx_EnableClone.transform.rotation = transform.rotation;
		Fx_EnableClone.SetActive(true);
		transform.localScale = new Vector3(1,1,1);
		// Scale resets to 1 on every reuse, and the TurnOff scheduled here ends the shot after
		// LifeTime seconds if nothing is hit first.
		Invoke("TurnOff",LifeTime);
	}

	public virtual void FixedUpdate()
	{
		RB.MovePosition((RB.position + (Vector2)(RB.transform.up * Speed * Time.deltaTime)));
	}

	public virtual void TurnOff()
	{
		// A hit comes before LifeTime, so its pending TurnOff would cut the next use short.
		CancelInvoke("TurnOff");
		gameObject.SetActive(false);
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Nuke" || coll.gameObject.tag == "Rock" || coll.gameObject.tag == "Metal" || coll.gameObject.tag == "Tree" || coll.gameObject.tag == "CheckPoint")
		{
			TurnOff();
			// The impact effect takes this object's position at the moment of contact; the
			// transform can still be read after deactivation.
			Fx_DisableClone.transform.position = transform.position;
			Fx_DisableClone.transform.rotation = transform.rotation;
			Fx_DisableClone.SetActive(true);
		}
	}
}
