/*
 * Drives the world-select menu: it restores the tilt or joystick choice from PlayerPrefs into
 * Static.IsTilt, highlights the matching button, and unlocks each world whose RequiredScore the
 * saved best altitude reaches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

using System;

[Serializable]
public class Worlds{
	public Button World;
	public int RequiredScore;
}

public class WorldManager : MonoBehaviour {

	public JetpackXmlManager JetpackXmlManager;
	public bool IsJoystick;
	public Image TiltButton;
	public Image JoystickButton;
	public Color ConfirmColor;
	public Color UnconfirmColor;
	public List<Worlds> Worlds = new List<Worlds>();

	public new void OnEnable () {
		// GetInt returns 0 for a missing key, so a first run selects joystick.
		if (PlayerPrefs.GetInt("IsTilt") == 1){
			TiltButton.color = ConfirmColor;
			JoystickButton.color = UnconfirmColor;
			Static.IsTilt = true;
		}
		else if (PlayerPrefs.GetInt("IsTilt") == 0){
			TiltButton.color = UnconfirmColor;
			JoystickButton.color = ConfirmColor;
			Static.IsTilt = false;
		}

		for (int i = 0; i < Worlds.Count; i++) {
			if (JetpackXmlManager.JetpackDB.Score.BestAltitude >= Worlds[i].RequiredScore)
				Worlds[i].World.interactable = true;
			else Worlds[i].World.interactable = false;
		}
	}

	public void LoadScene (string SceneName) {
		// A play count of exactly 1 sends the player to Tutorial whatever scene was chosen.
		if (JetpackXmlManager.JetpackDB.Settings.NumberOfPlays == 1)
			SceneManager.LoadScene ("Tutorial");
		else SceneManager.LoadScene (SceneName);
	}

	//Changing which control systems the game will use

	public void Control (int isTilt) {
		PlayerPrefs.SetInt("IsTilt", isTilt);
		// Values other than 0 or 1 are stored but change neither the colors nor Static.IsTilt.
		if (isTilt == 1){
			TiltButton.color = ConfirmColor;
			JoystickButton.color = UnconfirmColor;
			Static.IsTilt = true;
		}
		else if (isTilt == 0){
			TiltButton.color = UnconfirmColor;
			JoystickButton.color = ConfirmColor;
			Static.IsTilt = false;
		}
	}
}
