/*
 * Drives an enemy ship that starts its run on contact with the Player. It slides its x to 0 over 3
 * seconds, then alternates between following the player's x while a rising audio pitch charges the
 * laser, and firing the laser for LaserDuration. FixedUpdate holds the ship Marge units above the
 * player and casts the laser downward. An AMP contact stuns the ship for AMPTime, and a FinishLine
 * contact cancels everything and flies it out. Each step schedules the next through LeanTween
 * completions and Invoke.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using ArabicSupport;
using TMPro;

[Serializable]
public class AlienShip : MonoBehaviour
{
	public GameObject Player;
	public ControlSystem ControlSystem;
	public GameObject Fx_Hit;
	public GameObject Laser_Hit_FX;
	int LeanTweenID1;
	int LeanTweenID2;
	
	int LeanTweenID3;
	public float AMPTime = 4;
	public float FollowTime = 2;
	public float LaserDuration;
	public float LaserRehersalTime = 2;
	public float Marge = 8;
	public LeanTweenType EaseType;
	public ParticleSystem LaserBall_Fx;
	public bool Shoot;
	public bool OnScene;
	public AudioSource MyAudioSource;
	public AudioClip AlienShipIn;
	public AudioClip AlienShipOut;
	public AudioClip LaserCharge;
	public AudioClip LaserShoot;
	public bool IsLaser;
	/// <summary>
	/// Set on the first Player contact and never cleared, so the attack starts only once.
	/// </summary>
	bool IsOnStage = false;
	public Transform RayCastStart;
	public Transform RayCastEnd;
	public LineRenderer MyLineRenderer;
	public bool AMP;
	public GameObject AMPFX;
	public bool IsShooting;
	public bool Trigerred;
	
	public GameObject LaserContactFX;
	GameObject CloneLaserContactFX;
	public LayerMask HoldProjectile;
	Rigidbody2D RB;
	public JetpackXmlManager JetpackXmlManager;
	
	public virtual void Awake ()
	{
		RB = GetComponent<Rigidbody2D>();
		LaserBall_Fx.Stop();
		MyLineRenderer.enabled = false;
		AMPFX.SetActive(false);
	}
	
	public virtual void StartAttack ()
	{
		if (CloneLaserContactFX == null) {
			CloneLaserContactFX = UnityEngine.Object.Instantiate(LaserContactFX, RayCastEnd.position, LaserContactFX.transform.rotation);
		}
		CloneLaserContactFX.SetActive(false);
		
		Trigerred = true;
		IsOnStage = true;
		
		
		MyAudioSource.clip = AlienShipIn;
		MyAudioSource.Play ();
		
		LaserBall_Fx.Play();
		
		// Moves only x through the rigidbody; y is set each physics step in FixedUpdate.
		LeanTween.value(this.gameObject, RB.position.x, 0, 3).setEase(EaseType).setOnComplete(this.StartFollow).setOnUpdate((float NewValue) => {
			Vector2 tempPos= RB.position;
			tempPos.x = NewValue;
			RB.position = tempPos;
		});
		// The int overload of Random.Range returns 20 to 39, so the first margin change comes
		// after that many seconds.
		Invoke("ChangeMarge",UnityEngine.Random.Range(20,40));
		
	}
	
	public virtual void ChangeMarge ()
	{
		// Tweens Marge to a whole value from 5 to 9 and, through the ping-pong loop, back to where
		// it started, then schedules the next change.
		this.LeanTweenID3 = LeanTween.value(this.gameObject, Marge, UnityEngine.Random.Range(5,10), 3).setEase(EaseType).setOnUpdate((float NewValue) => {
			Marge = NewValue;
		}).setOnComplete(() => {
			Invoke("ChangeMarge",UnityEngine.Random.Range(20,40));
		}).setLoopPingPong(1).setEase(LeanTweenType.easeSpring).id;
	}
	
	public virtual void  StartFollow ()
	{
		// Cancelling the old follow and charge tweens first keeps calls from Stop and from the end
		// of a stun from stacking.
		LeanTween.cancel(LeanTweenID1);
		LeanTween.cancel(LeanTweenID2);

		// The target is the player's x at this moment, so the ship trails the player rather than
		// tracking it each frame.
		this.LeanTweenID1 = LeanTween.value(this.gameObject, RB.position.x, Player.transform.position.x, FollowTime).setEase(EaseType).setOnUpdate((float NewValue) => {
			Vector2 tempPos= RB.position;
			tempPos.x = NewValue;
			RB.position = tempPos;
		}).id;


		if (AMP==false)
		{
			// Raising the pitch toward 3 over LaserRehersalTime is the audible charge, and its
			// completion fires Shot.
			this.LeanTweenID2 = LeanTween.value(this.gameObject, MyAudioSource.pitch, 3, LaserRehersalTime).setOnUpdate((float NewValue) => {
				MyAudioSource.pitch = NewValue;
			}).setOnComplete(this.Shot).id;
			
			MyAudioSource.clip = LaserCharge;
			MyAudioSource.loop = true;
			MyAudioSource.Play ();
			LaserBall_Fx.Play();
		}
	}
	
	public virtual void  Shot ()
	{
		if (AMP==false)
		{
			IsLaser = true;
			MyLineRenderer.enabled = true;
			CloneLaserContactFX.SetActive(true);
			if (CloneLaserContactFX != null) {
				CloneLaserContactFX.SetActive(true);
			}

			IsShooting = true;
			// Stop ends the beam after LaserDuration and starts the next follow-and-charge round.
			Invoke("Stop",LaserDuration);
			MyAudioSource.pitch = 1;
			MyAudioSource.loop = false;
			MyAudioSource.clip = LaserShoot;
			MyAudioSource.Play ();
		}
		
	}
	
	public virtual void Stop ()
	{
		StartFollow();
		IsLaser = false;
		MyLineRenderer.enabled = false;
		if (CloneLaserContactFX != null) {
			CloneLaserContactFX.SetActive(false);
		}

	}

	public virtual void EndAlienShip ()
	{
		// A pending Stop would start following again, and ChangeMarge would go on rescheduling.
		CancelInvoke();
		// Clearing Trigerred stops FixedUpdate from holding the ship above the player and from
		// firing.
		Trigerred = false;
		IsLaser = false;
		MyLineRenderer.enabled = false;
		
		CloneLaserContactFX.SetActive(false);
		
		LeanTween.cancel(this.LeanTweenID1);
		LeanTween.cancel(this.LeanTweenID2);
		LeanTween.cancel(this.LeanTweenID3);
		
		

		LaserBall_Fx.Stop();

		if (CloneLaserContactFX != null)
		{
			CloneLaserContactFX.SetActive(false);
		}
		
		MyLineRenderer.enabled = false;
		MyAudioSource.pitch = 1;
		MyAudioSource.loop = false;

		MyAudioSource.clip = AlienShipOut;
		MyAudioSource.Play ();
		// Drops any remaining tween on this object, including ones whose ids are not stored.
		LeanTween.cancel(this.gameObject);




		// Slides the ship to 15 units left of where it is now over 5 seconds, and silences it on
		// arrival.
		LeanTween.value(this.gameObject, RB.position.x, this.transform.position.x-15, 5).setEase(EaseType).setOnUpdate((float NewValue) => {
			Vector2 tempPos= RB.position;
			tempPos.x = NewValue;
			RB.position = tempPos;
		}).setOnComplete(() => {
			MyAudioSource.Stop ();
		});
	}
	
	
	
	/// <summary>
	/// Unity runs this as a coroutine, which lets the AMP branch wait out the stun.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Player" && IsOnStage == false) {
			StartAttack ();
		}
		
		if (coll.gameObject.tag == "FinishLine") {
			EndAlienShip();
		}
		
		if (coll.gameObject.tag == "AMP") {
			LeanTween.cancel(LeanTweenID2);
			MyAudioSource.pitch = 1;
			LaserBall_Fx.Stop();
			AMP = true;
			AMPFX.SetActive(true);
			// Stop restarts following, but the charge tween is skipped while AMP is true; the
			// follow-and-charge cycle starts again when the stun ends, unless the ship has left.
			Stop();
			yield return new WaitForSeconds(AMPTime);
			LaserBall_Fx.Play();
			AMP = false;
			AMPFX.SetActive(false);
			if (Trigerred) StartFollow();
		}
	}
	
	public virtual void FixedUpdate ()
	{
	
		if (Trigerred==true && Static.IsPaused==false ) {
			// MovePosition keeps the tweened x and puts the ship Marge units above the player's y.
			RB.MovePosition(new Vector2(RB.position.x, Player.transform.position.y + Marge));
			
			if (IsLaser == true) 
			{			
				// Casts straight down from RayCastStart for up to 100 units, against
				// HoldProjectile layers only.
				RaycastHit2D hit2 = Physics2D.Raycast (RayCastStart.transform.position, (-RayCastStart.transform.up), 100f, HoldProjectile);
				if (hit2.collider != null) 
				{
					MyLineRenderer.SetPosition (0, RayCastStart.transform.position);
					MyLineRenderer.SetPosition (1, hit2.point);
					
					
					CloneLaserContactFX.transform.position = hit2.point;
					CloneLaserContactFX.SetActive(true);


					// Damage applies only while IsShooting, which a hit clears until the next shot;
					// the laser line and contact effect alone do no harm.
					if (hit2.collider.gameObject.tag == "Player" && IsShooting == true) 
					{
						IsShooting = false;
						this.ControlSystem.Hitted ();

						CloneLaserContactFX.SetActive(false);
						MyAudioSource.Stop();
						MyLineRenderer.enabled= false;

						
						GameObject CloneFX = Instantiate(Fx_Hit, hit2.point, Fx_Hit.transform.rotation);
						Destroy(CloneFX, 2);
					}
				}
				else
				{
					CloneLaserContactFX.SetActive(false);
					MyLineRenderer.SetPosition (0, RayCastStart.transform.position);
					MyLineRenderer.SetPosition (1, RayCastEnd.transform.position);
				}
			}
			else
			{
				MyLineRenderer.SetPosition (0, RayCastStart.transform.position);
				MyLineRenderer.SetPosition (1, RayCastEnd.transform.position);
			}
		}
		
	}
	
}
