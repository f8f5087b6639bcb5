/*
 * Drives a laser eye that wakes when a Player, Sweeping or Clignoting collider enters its trigger.
 * While triggered, Update turns the eye toward the player and a cycle repeats. RehearsalShoot
 * shrinks a warning bar and shifts its color over RehearsalTime, Shoot makes the beam live for
 * ShootTime, and StopShoot starts the next rehearsal. FixedUpdate casts the beam each physics
 * step, and if it strikes the player while live, it damages once and ends the cycle. An AMP
 * contact halts the cycle for AMPTime, and leaving the trigger ends it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using ArabicSupport;
using TMPro;

[Serializable]
public class EyeLiser : MonoBehaviour
{
	public ControlSystem ControlSystem;
	public GameObject Player;
	public GameObject Eye;
	public GameObject LensPos;
	public GameObject Target;
	public GameObject Fx_AMP;
	public GameObject Fx_Hit;
	public float AMPTime= 4;
	public float ShootTime = 0.5f;
	public float RehearsalTime = 1.5f;
	public bool Trigerred;
	public Material MyMat1;
	public Material MyMat2;
	public Color GoColor;
	public Color DangerColor;
	public Color StopColor;
	public GameObject BareParent;
	public GameObject Bare;
	public SpriteRenderer BareSpriteRenderer;
	public bool IsShooting;
	public LayerMask HoldProjectile;
	public LineRenderer MyLineRenderer;
	public JetpackXmlManager JetpackXmlManager;
	
	public GameObject LaserContactFX;
	GameObject CloneLaserContactFX;
	public AudioSource MyAudioSource;
	
	public virtual void OnEnable ()
	{
		
		// A fresh contact effect is made on each enable and kept hidden until a shot.
		CloneLaserContactFX = UnityEngine.Object.Instantiate(LaserContactFX, transform.position, LaserContactFX.transform.rotation);
		CloneLaserContactFX.SetActive(false);
		
		Bare.transform.localScale = new Vector3 (0, 1, 1);
		Trigerred = false;
		Fx_AMP.SetActive(false);
		BareParent.SetActive(false);
		MyLineRenderer.enabled = false;
		
	}
	
	public virtual void FixedUpdate ()
	{
		if (Trigerred == true) {
			// Casts along the lens's negative right axis for up to 100 units, against
			// HoldProjectile layers only.
			RaycastHit2D hit2 = Physics2D.Raycast (LensPos.transform.position, (-LensPos.transform.right), 100f, HoldProjectile);
			if (hit2.collider != null) {
				MyLineRenderer.SetPosition (0, LensPos.transform.position);
				MyLineRenderer.SetPosition (1, hit2.point);

				
				// The warning bar and contact effect sit where the beam lands.
				BareParent.transform.position = hit2.point;
				CloneLaserContactFX.transform.position = hit2.point;
				
				if (hit2.collider.gameObject.tag == "Player" & IsShooting == true) {
					
					
					// Clearing Trigerred stops aiming and casting until a tracked collider enters
					// again.
					Trigerred = false;
					
					
					this.ControlSystem.Hitted ();
					
					
					
					CloneLaserContactFX.SetActive(false);
					
					
					
					// Cancelling both the object and the bar stops the charge tween, and the pending
					// StopShoot is dropped, so nothing calls Shoot again after a hit.
					CancelInvoke ("StopShoot");
					LeanTween.cancel (this.gameObject);
					LeanTween.cancel (Bare);
					BareParent.SetActive (false);
					MyLineRenderer.enabled= false;
					
					
					


					
					GameObject CloneFX = Instantiate(Fx_Hit, hit2.point, Fx_Hit.transform.rotation);
					Destroy(CloneFX, 2);
					
				}
				
			}
		} else {
			// At rest the bar returns to this object and the line points at Target, ready for the
			// next trigger.
			BareParent.transform.position = transform.position;
			MyLineRenderer.SetPosition (0, LensPos.transform.position);
			MyLineRenderer.SetPosition (1, Target.transform.position);
			
			
			
		}
	}
	
	public virtual void Update ()
	{
		if (Trigerred == true) {
			Vector3 vectorToTarget = new Vector3(Player.transform.position.x, Player.transform.position.y, Player.transform.position.z) - this.Eye.transform.position;
			// Atan2 gives the angle from the x axis and adding 90 offsets it, so a player straight
			// to the right gives a z rotation of 90 degrees.
			float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg + 90;
			this.Eye.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
		}
	}
	
	public virtual IEnumerator OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Sweeping" || coll.gameObject.tag == "Clignoting") {
			Trigerred = true;
			Bare.transform.localScale = new Vector3 (0, 1, 1);
			BareParent.SetActive(true);
			MyLineRenderer.enabled= true;
			RehearsalShoot ();
		}
		
		if (coll.gameObject.tag == "AMP") {
			Debug.Log("AMP Activated");
			Fx_AMP.SetActive(true);
			// Cancelling the bar tween also drops its completion, and a shot under way ends without
			// its StopShoot, so no shot fires while disabled.
			LeanTween.cancel (Bare);
			CancelInvoke ("StopShoot");
			IsShooting = false;
			CloneLaserContactFX.SetActive(false);
			BareParent.SetActive (false);
			MyLineRenderer.enabled= false;
			yield return new WaitForSeconds(AMPTime);
			Fx_AMP.SetActive(false);
			// Resumes only if the tracked collider has not left and no hit ended the cycle during
			// the stun.
			if (Trigerred == true) {
				BareParent.SetActive(true);
				MyLineRenderer.enabled= true;
				RehearsalShoot ();
			}
		}
	}
	
	public virtual void OnTriggerExit2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Sweeping" || coll.gameObject.tag == "Clignoting") {
			Trigerred = false;
			IsShooting = false;
			BareParent.SetActive (false);
			MyLineRenderer.enabled= false;
			
			// Silences a shot that is already playing when the player leaves; its StopShoot would
			// start charging again.
			MyAudioSource.Stop ();
			CancelInvoke ("StopShoot");
			CloneLaserContactFX.SetActive(false);
			LeanTween.cancel (Bare);
		}
	}
	
	public virtual void RehearsalShoot ()
	{
		IsShooting = false;
		
		CloneLaserContactFX.SetActive(false);
		
		MyLineRenderer.material = MyMat1;
		// The bar starts full and empties over RehearsalTime as a countdown to the shot.
		Bare.transform.localScale = new Vector3 (1, 1, 1);
		// Both tweens target Bare, so cancelling Bare stops the charge and its call to Shoot.
		LeanTween.scale (Bare, new Vector3 (0, 1, 1), RehearsalTime);
		LeanTween.value (Bare, GoColor, DangerColor, RehearsalTime).setOnUpdate((Color NewColor) => {
			UpdateColor(NewColor);
		}).setOnComplete(() => {
			Shoot();
		});
		
	}
	
	
	
	public virtual void Shoot ()
	{
		
		
		MyAudioSource.Play ();
		// The beam in FixedUpdate can damage the player only while IsShooting is true.
		IsShooting = true;
		
		CloneLaserContactFX.SetActive(true);
		
		MyLineRenderer.material = MyMat2;
		Invoke ("StopShoot", ShootTime);
		
		
	}
	
	public virtual void StopShoot ()
	{
		// Ending a shot goes straight into the next rehearsal, so the cycle runs until cancelled.
		IsShooting = false;
		
		CloneLaserContactFX.SetActive(false);
		
		MyLineRenderer.material = MyMat1;
		
		RehearsalShoot ();
	}
	
	public virtual void UpdateColor (Color NewColor)
	{
		BareSpriteRenderer.color = NewColor;
	}
}
