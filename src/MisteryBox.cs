/*
 * Breakable box that, when hit by a boosting player or a Nuke-tagged object, plays a break effect,
 * spawns the pickup prefab chosen by MyPickups and destroys itself. A player who is not boosting
 * is damaged instead, except in the Tutorial scene. Start resolves the prefab once, Reward spawns
 * it and tweens it upward with its collider off, and Pickable re-enables that collider when the
 * tween completes.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class MisteryBox : MonoBehaviour
{
	public GameObject Fx_Hit;
	public GameObject Fx_BreakableHit;
	public GameObject AMPPickUp;
	public GameObject SpinPickUp;
	public GameObject BigNukePickUp;
	public GameObject MagnetPickUp;
	public GameObject ShieldPickUp;
	public GameObject BigEUPickUp;
	public Pickups MyPickups;
	private GameObject SelectedPickup;
	private GameObject Pickup;
	public ControlSystem ControlSystem;
	public JetpackXmlManager JetpackXmlManager;
	/// <summary>
	/// An enum value with no matching branch leaves SelectedPickup null, so Reward later spawns
	/// nothing.
	/// </summary>
	public virtual void Start()
	{
		if(MyPickups == Pickups.AMP)
		{
			SelectedPickup = AMPPickUp;
		}
		else if(MyPickups == Pickups.Magnet)
		{
			SelectedPickup = MagnetPickUp;
		}
		else if(MyPickups == Pickups.BigEU)
		{
			SelectedPickup = BigEUPickUp;
		}
		else if(MyPickups == Pickups.Shield)
		{
			SelectedPickup = ShieldPickUp;
		}
		else if(MyPickups == Pickups.Spin)
		{
			SelectedPickup = SpinPickUp;
		}
		else if(MyPickups == Pickups.BigNuke)
		{
			SelectedPickup = BigNukePickUp;
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			if(ControlSystem.IsBoost)
			{
				// The break effect spawns at the box rather than at the player and is removed
				// after 5 seconds.
				var Clone = UnityEngine.Object.Instantiate(Fx_BreakableHit, transform.position, Fx_BreakableHit.transform.rotation);
				Reward();
				UnityEngine.Object.Destroy(Clone,5);
				UnityEngine.Object.Destroy(gameObject);
			}
			else if(SceneManager.GetActiveScene().name != "Tutorial")
			{
				ControlSystem.Hitted();
				var Clone = UnityEngine.Object.Instantiate(Fx_Hit, coll.transform.position, Fx_Hit.transform.rotation);
				UnityEngine.Object.Destroy(Clone,5);
			}
			else
			{
				ControlSystem.Death.Resume();
			}
		}
		if(coll.gameObject.tag == "Nuke")
		{
			var Clone = UnityEngine.Object.Instantiate(Fx_BreakableHit, transform.position, Fx_BreakableHit.transform.rotation);
			Reward();
			UnityEngine.Object.Destroy(Clone,5);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Pickable()
	{
		Pickup.GetComponent<CircleCollider2D>().enabled = true;
	}

	public virtual void Reward()
	{
		if(SelectedPickup != null)
		{
			Pickup = UnityEngine.Object.Instantiate(SelectedPickup, transform.position, AMPPickUp.transform.rotation);
			Pickup.transform.localScale = new Vector3(1,1,1);
			// The collider stays off while the pickup rises 3 units over 0.5 seconds, so it can't
			// be collected mid-tween; Pickable turns it back on through the Pickup field, which
			// holds the latest spawned instance.
			Pickup.GetComponent<CircleCollider2D>().enabled = false;
			LeanTween.moveY(Pickup,Pickup.transform.position.y + 3,0.5f).setOnComplete(Pickable);
		}
	}
}
