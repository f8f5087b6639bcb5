/*
 * Runs a timed magnet power-up. Magnet starts a run and loops a timer sound, switches to an ending
 * sound at 80% of MagnetTime, and StarNewMagnet ends the run at MagnetTime. Calls made while a run
 * is active only post a wait message.
 */
using UnityEngine;

[System.Serializable]
public class MagnetSystem : MonoBehaviour {

	public InfoBox InfoBox;
	public Sprite ImageToSend;

	public GameObject MagnetTriggerFX;
	public ParticleSystem MagnetFX;
	public GameObject MagnetCollision;
	private AudioSource TimerAudioSource;

	public AudioClip Erreur;
	public AudioClip NormalTimer;
	public AudioClip AboutToEndTimer;


	public bool IsMagnet=false;
	public float MagnetTime=5;

	public JetpackXmlManager JetpackXmlManager;


	public void OnEnable  (){
		TimerAudioSource = GetComponent<AudioSource>();
		MagnetCollision.SetActive(false);
	}

	public void  Magnet  () {
		if(IsMagnet==false){
			IsMagnet=true;
			MagnetFX.Play();
			TimerAudioSource.clip=NormalTimer;
			TimerAudioSource.loop=true;
			TimerAudioSource.Play();
			// With MagnetTime 5, the ending sound starts at 4 seconds; loop stays true, so that
			// sound repeats until the stop at 5.
			Invoke("AboutToEndTimerSound",MagnetTime*0.8f);
			MagnetCollision.SetActive(true);
			GameObject CloneFX = Instantiate(MagnetTriggerFX,transform.position,MagnetTriggerFX.transform.rotation);
			Destroy(CloneFX,2);
			Invoke("StarNewMagnet",MagnetTime);
			 InfoBox.CheckAvailability(SmartLocalization.LanguageManager.Instance.GetTextValue("MagnetLaunched"),ImageToSend);
		}
		else{
			InfoBox.CheckAvailability(SmartLocalization.LanguageManager.Instance.GetTextValue("PleaseWait"),ImageToSend);
		}
	
	}

	public void StarNewMagnet(){
		TimerAudioSource.Stop();
		// Clearing the flag lets the next Magnet call start a new run.
		IsMagnet=false;
		MagnetFX.Stop();
		MagnetCollision.SetActive(false);
	}
	

	public void AboutToEndTimerSound(){
		TimerAudioSource.clip=AboutToEndTimer;
		TimerAudioSource.Play();
	}
}
