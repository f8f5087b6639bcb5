/*
 * Records a respawn point the first time the player, or an object tagged Clignoting or Sweeping,
 * enters. That first entry sets ControlSystem.RespawnPoint, posts the Checked message, spawns a
 * one-off effect and adds 10 through Recompence. Later entries only restart the spinning flame
 * ring and fade its sound in. While something is inside, the wave effect shows and the circle
 * collider widens to radius 3. On exit the sound fades out, the locked effect returns and the
 * radius goes back to 1.
 */
using System;
using UnityEngine;
using SmartLocalization;

[System.Serializable]
public class CheckPoint : MonoBehaviour 
{

	public InfoBox InfoBox;
	public Sprite ImageToSend;
	public ControlSystem ControlSystem;
	public float OneLapTime;
	public GameObject FX;
	public GameObject LockedFX;
	public GameObject WaveFX;
	public GameObject CheckPointFX;
	public AudioSource FlameCircleAudioSource;
	/// <summary>
	/// Set on the first qualifying entry and never cleared here, so the reward and respawn update
	/// happen once.
	/// </summary>
	private bool Locked;
	public JetpackXmlManager JetpackXmlManager;
	private GameObject CloneEURepulseFX;
	public Sprite Add10;
	public Sprite Add1;
	public Color EUColor;
	public Pool Pool;

	public virtual void OnEnable()
	{
		FX.SetActive(true);
	}

	public virtual void OnDisable()
	{
		// Stops any rotation or volume tween on FX while the checkpoint is disabled.
		LeanTween.cancel(FX);
	}

	public virtual void Recompence()
	{
		 // The pooled display is colored and given the Add10 sprite before it is activated.
		 CloneEURepulseFX =  Pool.CallBonusDisplayFX(transform.position);
		CloneEURepulseFX.GetComponent<EUBonusFx>().TextColor = EUColor;
		CloneEURepulseFX.GetComponent<EUBonusFx>().FX(Add10);
		CloneEURepulseFX.SetActive( true );
		Static.EUStat.AddTrigered(10);
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "Sweeping")
		{
				if(Locked)
				{
					// Cancelling first keeps a new rotation from stacking onto one still running
					// from an earlier entry.
					LeanTween.cancel(FX);
					LeanTween.rotateAround (FX, Vector3.forward, 360, OneLapTime).setLoopClamp();
					// Volume rises from 0 to 1 over one second.
					LeanTween.value(FX, 0, 1, 1).setOnUpdate(
		                                                                                                (  float NewValue  )=> FlameCircleAudioSource.volume = NewValue);
					FlameCircleAudioSource.Play();
				}
				else
				{

						Locked = true;
						ControlSystem.RespawnPoint = gameObject.transform;
						LeanTween.cancel(FX);
						LeanTween.value(FX, 0, 1, 1).setOnUpdate(
			                                                                                            (  float NewValue  )=> FlameCircleAudioSource.volume = NewValue);
						FlameCircleAudioSource.Play();
		                InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue("Checked"), ImageToSend);
						LeanTween.rotateAround (FX, Vector3.forward, 360, OneLapTime).setLoopClamp();
						GameObject Clone = Instantiate(CheckPointFX, transform.position, CheckPointFX.transform.rotation);
						Destroy(Clone, 5);
						Recompence();
				}
				LockedFX.SetActive( false );
				WaveFX.SetActive( true );
				// Comparing the component with true uses Unity's object-to-bool conversion, so the
				// radius changes only when a CircleCollider2D exists.
				if(GetComponent<CircleCollider2D>() == true)
					GetComponent<CircleCollider2D>().radius = 3;
		}
	}

	public virtual void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "Sweeping")
		{
					// This cancel also stops the ring's rotation, not just the fade-in.
					LeanTween.cancel(FX);
					// The fade starts from the current volume, so leaving mid fade-in goes down
					// from where it was.
					LeanTween.value(FX, FlameCircleAudioSource.volume, 0, 1).setOnUpdate(
		                                                                                                   (  float NewValue  )=> FlameCircleAudioSource.volume = NewValue);
					LockedFX.SetActive( true );
					WaveFX.SetActive( false );
					if(GetComponent<CircleCollider2D>() == true)
						GetComponent<CircleCollider2D>().radius = 1;
		}
	}

}
