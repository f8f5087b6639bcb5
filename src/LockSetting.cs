/*
 * Locks the start button while lives are zero or fewer. OnEnable sets energy to 50 and saves it,
 * shows an out-of-lives popup after 0.2 seconds, and polls lives once a second. Polling stops as
 * soon as lives are above zero, and the button then unlocks.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class LockSetting : MonoBehaviour {

	public GameObject LockIcon;
	public Button StartButton;
	public GameObject StartButtonText;
	public GameObject ErrorMenuPopup;
	public TMP_Text ErrorMessage;
	public JetpackXmlManager JetpackXmlManager;

    [System.NonSerialized]  private static bool IsRateUs = false;
    /// <summary>
    /// Static, so the out-of-lives popup appears at most once per run of the app; nothing here
    /// resets it.
    /// </summary>
    [System.NonSerialized] private static bool IsOutOfLives = false;

	public void OnEnable (){
		this.JetpackXmlManager.JetpackDB.Energy.EnergyUnits=50;
		this.JetpackXmlManager.Save();
		Invoke("PopUps",0.2f);
		InvokeRepeating("Check",0,1);
	}

	public void PopUps (){
		if(this.JetpackXmlManager.JetpackDB.Lives.NumberOfLives<=0 && !IsOutOfLives){
			IsOutOfLives=true;			
			ErrorMessage.text = SmartLocalization.LanguageManager.Instance.GetTextValue("DeathError");
			ErrorMenuPopup.SetActive(true);
			ErrorMessage.gameObject.SendMessage("Initialise",ErrorMessage.text);
		}
	}

	public void OnDisable (){
		CancelInvoke("PopUps");
		CancelInvoke("Check");
	}

	public void Check (){
		if(this.JetpackXmlManager.JetpackDB.Lives.NumberOfLives<=0){
			LockStartButton();
		}
		else{
			// Polling stops once the button is unlocked, and OnEnable restarts it.
			CancelInvoke("Check");
			UnlockStartButton();
		}
	}

	public void LockStartButton (){
		StartButtonText.SetActive(false);
		StartButton.interactable=false;
		LockIcon.SetActive(true);
	}

	public void UnlockStartButton (){
		StartButton.interactable=true;
		StartButtonText.SetActive(true);
		LockIcon.SetActive(false);
	}

    public void RateUs ( bool  NewValue  ){
        Application.OpenURL("https://www.facebook.com/example.game/");
        // Stores the given flag and saves it straight away.
        this.JetpackXmlManager.JetpackDB.Settings.Rated = NewValue;
        this.JetpackXmlManager.Save();
	}
}
