/*
 * Holds the scene-wide game state and the pause logic. Awake copies inspector references into
 * static fields that other scripts read, such as Static.Player in WaveProjectileEmitter. It then
 * starts two once-per-second timers: one counts play time and the other drains oxygen. Pause,
 * tutorial pause and running out of oxygen all freeze the player body, animator, tweens and boost,
 * and the two resume methods undo this. Only Pause, O2RunsOut and Unpause change Time.timeScale.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class Static : MonoBehaviour {

	public Pool ThePool;
	public GameObject Frank;
	public ControlSystem ControlSystem;
	public JetpackSettings JetpackSettings;
	public GameObject JoystickMenu;
	public GameObject InGameUI;
	public GameObject PauseMenu;
	public GameObject StaticMagnetCollision;
	public EUStat StaticEUStat;
	[NonSerialized]
	public static GameObject JoystickMenuInst;
	[NonSerialized]
	public static GameObject Player;
	[NonSerialized]
	public static ControlSystem ControlSystemStatic;
	[NonSerialized]
	public static Pool Pool;
	[NonSerialized]
	public static GameObject MagnetCollision;
	[NonSerialized]
	public static EUStat EUStat;
	[NonSerialized]
	public static bool IsPaused;
	[NonSerialized]
	public static bool IsTilt;
	[NonSerialized]
	public static int PlayTime;
	public SoundManager SoundManager;
	public float InitElapsedTime;
	public int ElapsedTime;
	[NonSerialized]
	public static bool IsSafe = true;
	public int FinishLine;
	public UnityEngine.UI.Image Critical;
	public UnityEngine.UI.Image O2Level;
	public GameObject O2RunsOutMenu;
	public bool IsCritical;
		
	public virtual void ElapsedTimeCal()
	{
		if (!IsPaused) {
			ElapsedTime--;
			// ElapsedTime is an int but InitElapsedTime is a float, so the division is floating
			// point: 30 of 60 gives a fill of 0.5.
			O2Level.fillAmount = ElapsedTime / InitElapsedTime;
			if (ElapsedTime <= 0) {
				// Stopping the timer here means O2RunsOut runs only once.
				CancelInvoke("ElapsedTimeCal");
				O2RunsOut();
			}
			else {
				// Critical mode starts once, at or below 35 percent. With 100 initial seconds it
				// begins when 35 remain, and the warning then fades in over those 35 seconds,
				// ending as the oxygen does.
				if (ElapsedTime / InitElapsedTime * 100 > 35 || IsCritical) {
					return;
				}
				IsCritical = true;
				O2Level.color = Color.red;
				Critical.gameObject.GetComponent< AudioSource >().enabled = true;
				LeanTween.alpha(Critical.gameObject.GetComponent< RectTransform >(), 1, ElapsedTime);
			}
		}
	}
	
	public virtual void PlayTimeCal()
	{
		if (!IsPaused) PlayTime++;
	}
	
	public virtual void Awake()
	{
		// A stored value of 1 selects tilt. A value of 0, which is also what GetInt returns when
		// the key is missing, selects the on-screen joystick, created below.
		if (PlayerPrefs.GetInt("IsTilt") == 1) {
			IsTilt = true;
		}
		
		if (PlayerPrefs.GetInt("IsTilt") == 0) {
			IsTilt = false;
			JoystickMenuInst = UnityEngine.Object.Instantiate(JoystickMenu, JoystickMenu.transform.position, JoystickMenu.transform.rotation);
		}
		Color temp_color = Critical.color;
		temp_color.a = 0;
		Critical.color = temp_color;
		// The inspector value of ElapsedTime is the full oxygen amount, so it is saved here before
		// the countdown starts.
		InitElapsedTime = ElapsedTime;
		PlayTime = 0;
		Player = Frank;
		ControlSystemStatic = ControlSystem;
		EUStat = StaticEUStat;
		Pool = ThePool;
		MagnetCollision = StaticMagnetCollision;
		// Static fields persist across scene loads, so these flags and PlayTime are reset on each
		// load.
		IsSafe = true;
		IsPaused = false;
		// Both timers first fire with no delay, so ElapsedTime loses one unit as soon as the scene
		// starts.
		InvokeRepeating("PlayTimeCal", 0, 1);
		InvokeRepeating("ElapsedTimeCal", 0, 1);
	}
	
	public virtual void O2RunsOut()
	{
		if (SoundManager.IsSound) SoundManager.Ui();
		IsPaused = true;
		Time.timeScale = 0;
		InGameUI.GetComponent< UiAnimation >().Disappear();
		// JoystickMenuInst is only created when tilt is off, so this check is required.
		if (!IsTilt) JoystickMenuInst.SetActive(false);
		O2RunsOutMenu.SetActive(true);
		LeanTween.pause(ControlSystem.gameObject);
		ControlSystem.IsGameOn = false;
		// A zero velocity and a kinematic body hold the player still. The resume methods clear
		// isKinematic, and the player restarts from rest.
		ControlSystem.RB.velocity = new Vector2(0, 0);
		ControlSystem.RB.isKinematic = true;
		ControlSystem.MyAnimator.enabled = false;
		JetpackSettings.BoostUseStop();
	}
	
	public virtual void TutoPause()
	{
		IsPaused = true;
		LeanTween.pause(ControlSystem.gameObject);
		if (!IsTilt) JoystickMenuInst.SetActive(false);
		ControlSystem.IsGameOn = false;
		ControlSystem.RB.velocity = new Vector2(0, 0);
		ControlSystem.RB.isKinematic = true;
		ControlSystem.MyAnimator.enabled = false;
		JetpackSettings.BoostUseStop();
		if (SoundManager.IsSound) SoundManager.Ui();
	}
	
	public virtual void TutoUnpause()
	{
		IsPaused = false;
		LeanTween.resume(ControlSystem.gameObject);
		if (!IsTilt) JoystickMenuInst.SetActive(true);
		ControlSystem.IsGameOn = true;
		ControlSystem.RB.isKinematic = false;
		ControlSystem.MyAnimator.enabled = true;
		if (SoundManager.IsSound) SoundManager.InGame();
	}
	
	public virtual void Pause()
	{
		IsPaused = true;
		Time.timeScale = 0;
		InGameUI.GetComponent< UiAnimation >().Disappear();
		if (!IsTilt) JoystickMenuInst.SetActive(false);
		PauseMenu.SetActive(true);
		LeanTween.pause(ControlSystem.gameObject);
		ControlSystem.IsGameOn = false;
		ControlSystem.RB.velocity = new Vector2(0, 0);
		ControlSystem.RB.isKinematic = true;
		ControlSystem.MyAnimator.enabled = false;
		JetpackSettings.BoostUseStop();
		if (SoundManager.IsSound) SoundManager.Ui();
	}
	
	public virtual void Unpause()
	{
		IsPaused = false;
		Time.timeScale = 1;
		LeanTween.resume(ControlSystem.gameObject);
		InGameUI.SetActive(true);
		if (!IsTilt) JoystickMenuInst.SetActive(true);
		PauseMenu.GetComponent< UiAnimation >().Disappear();
		ControlSystem.IsGameOn = true;
		ControlSystem.RB.isKinematic = false;
		ControlSystem.MyAnimator.enabled = true;
		if (SoundManager.IsSound) SoundManager.InGame();
	}
}
