/*
 * Runs a cooldown-gated pulse. AMPRelease shows the Wave sprite growing to scale 6 while fading
 * out over half a second, and Initialise then hides it and resets it. A looping timer sound plays
 * through the AMPTime cooldown and switches to a second clip at 80 percent. IsAMP blocks any new
 * release until StarNewAMP clears it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using ArabicSupport;
using TMPro;

[Serializable]
public class AMPSystem : MonoBehaviour
{
	public InfoBox InfoBox;
	public Sprite ImageToSend;
	
	public bool IsAMP;
	public float AMPTime = 4;
	public GameObject Wave;
	public AudioSource TimerAudioSource;
	public AudioClip NormalTimer;
	public AudioClip AboutToEndTimer;
	
	public JetpackXmlManager JetpackXmlManager;
	
	public virtual void OnEnable ()
	{
		IsAMP = false;
		Wave.transform.localScale = new Vector3 (0, 0, 0);
		Color waveColor = Wave.GetComponent<SpriteRenderer>().color;
		waveColor.a = 1;
		Wave.GetComponent<SpriteRenderer>().color = waveColor;
		Wave.SetActive(false);
	}

	public virtual void AMPRelease ()
	{
		if (IsAMP == false ) {


			Wave.SetActive(true);
			LeanTween.scale (Wave, new Vector3 (6, 6, 6), 0.5f).setOnComplete(this.Initialise);

			LeanTween.alpha (Wave, 0, 0.5f);
			IsAMP = true;
		   
			TimerAudioSource.clip = NormalTimer;
			TimerAudioSource.loop= true;
			TimerAudioSource.Play();
			// With AMPTime 4, the cooldown ends at 4 seconds and the warning clip starts at 3.2.
			Invoke ("StarNewAMP", AMPTime);
			Invoke("AboutToEndTimerSound",AMPTime*0.8f);
			
			InfoBox.CheckAvailability(SmartLocalization.LanguageManager.Instance.GetTextValue("AMPLaunched"), ImageToSend);
			
		}else
			
		{
			InfoBox.CheckAvailability(SmartLocalization.LanguageManager.Instance.GetTextValue("PleaseWait"), ImageToSend);
		}
	}
	
	public virtual void StarNewAMP ()
	{
		TimerAudioSource.Stop();
		IsAMP = false;
	}
	
	public virtual void AboutToEndTimerSound ()
	{
		// Loop is still true from AMPRelease, so this clip repeats until StarNewAMP stops it.
		TimerAudioSource.clip = AboutToEndTimer;
		TimerAudioSource.Play();
	}
	
	public virtual void Initialise ()
	{
		Wave.SetActive(false);
		Wave.transform.localScale = new Vector3 (0, 0, 0);
		Color waveColor = Wave.GetComponent<SpriteRenderer>().color;
		waveColor.a = 1;
		Wave.GetComponent<SpriteRenderer>().color = waveColor;

	}
}
