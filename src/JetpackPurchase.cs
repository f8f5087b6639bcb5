/*
 * Runs a jetpack shop screen: it shows each jetpack's stats as bar fills, locks buttons below a
 * required grade, and buys or equips jetpacks against the saved database in JetpackXmlManager. The
 * private index i marks the selected jetpack and is shared by every method; On and Purchase set
 * it, and Check may reset it to the jetpack in use. Selecting takes two taps: the first shows a
 * confirm label, the second calls Check, which equips, buys or shows an error. SetJetpackSetting
 * then passes the stats to TransmetedInfo and rebuilds the preview and button labels.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class JetpackPurchase : MonoBehaviour {
	public List<Jetpacks> Jetpacks = new List<Jetpacks>();
	/// <summary>
	/// Used as an index into both Jetpacks and JetpackDB.list, so the two lists must hold the
	/// jetpacks in the same order.
	/// </summary>
	private int i;
	public TransmetedInfo TransmetedInfo;
	public GameObject JetpackHolder;
	public TMP_Text ErrorPopupText;
	public PopupAnim ErrorPopup;
	public Text PlotoniumGlobalText;
	public Image HandlingFill;
	public Image BoostSpeedFill;
	public Image TankSizeFill;
	public AudioClip Unlock;
	public AudioClip Use;
	public AudioSource MyAudioSource;
	public JetpackXmlManager JetpackXmlManager;

	public new void Awake () {
	}

	public new void OnEnable () {
		for (int i = 0; i < Jetpacks.Count; i++) {
			// Finds the grade label by child name; CheckGrade relies on these cached references,
			// so OnEnable must have run before it.
			Jetpacks[i].GradeScarf = Jetpacks[i].MyButton.gameObject.transform.Find("GradeScarf").gameObject;
			Jetpacks[i].GradeScarfText = Jetpacks[i].GradeScarf.transform.Find("Text").gameObject.GetComponent<TMP_Text>();
		}
	}

	public void CheckGrade () {
		for (int i = 0; i < Jetpacks.Count; i++) {
			if (JetpackXmlManager.JetpackDB.Score.Grade >= Jetpacks[i].GradeNeeded) {
				Jetpacks[i].MyButton.interactable = true;
				Jetpacks[i].GradeScarf.SetActive(false);
			}
			else {
				Jetpacks[i].MyButton.interactable = false;
				Jetpacks[i].GradeScarf.SetActive(true);
				Jetpacks[i].GradeScarfText.text = Jetpacks[i].GradeNeeded.ToString();
			}
		}
	}

	public void On () 
	{
		i = JetpackXmlManager.JetpackDB.InUse;
		// Maps stats onto a 0 to 1 bar: Handling 1.6 gives (1.6 - 1) / 1.2 = 0.5, and BoostSpeed
		// 1.35 gives (1.35 - 0.7) / 1.3 = 0.5.
		HandlingFill.fillAmount = (Jetpacks[i].Handling - 1) / 1.2f;
		BoostSpeedFill.fillAmount = (Jetpacks[i].BoostSpeed - 0.7f) / 1.3f;
		TankSizeFill.fillAmount = (Jetpacks[i].TankSize - 25) / 225;

		SetJetpackSetting ();
	}

	public void AffectJetpack () {
		// Clears the previous preview so only one mesh sits under the holder.
		foreach (Transform item in JetpackHolder.transform)
		{
			Destroy(item.gameObject);
		}
		GameObject Preview = Instantiate(Jetpacks[i].Mesh, JetpackHolder.transform.position, JetpackHolder.transform.rotation, JetpackHolder.transform);
		Preview.transform.localScale = new Vector3(1, 1, 1);
	}

	public void Purchase (int p) {
		i = p;
		HandlingFill.fillAmount = (Jetpacks[i].Handling - 1) / 1.2f;
		BoostSpeedFill.fillAmount = (Jetpacks[i].BoostSpeed - 0.7f) / 1.3f;
		TankSizeFill.fillAmount = (Jetpacks[i].TankSize - 25) / 225;
		// A visible confirm label means this button was already tapped once, so this tap commits.
		if (Jetpacks[i].ConfirmText.gameObject.activeSelf)
			Check();
		else {
			// Resets every button's label first, so only the tapped one is left showing Confirm.
			CheckButtonsStat();
			Jetpacks[i].PriceText.gameObject.SetActive(false);
			Jetpacks[i].ConfirmText.gameObject.SetActive(true);
			Jetpacks[i].ConfirmText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Confirm");
			Jetpacks[i].ConfirmText.gameObject.SendMessage("Initialise", Jetpacks[i].ConfirmText.text);
		}
		AffectJetpack();
	}

	public void CheckButtonsStat () {
		for (int o = 0; o < Jetpacks.Count; o++) {
			if (!JetpackXmlManager.JetpackDB.list[o].PurchaseStat) {
				Jetpacks[o].PriceText.gameObject.SetActive(true);
				Jetpacks[o].ConfirmText.gameObject.SetActive(false);
				Jetpacks[o].PriceText.text = Jetpacks[o].Price.ToString();
			}
			else {
				Jetpacks[o].ConfirmText.gameObject.SetActive(true);
				Jetpacks[o].PriceText.gameObject.SetActive(false);
				Jetpacks[o].ConfirmText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Use");
				Jetpacks[o].ConfirmText.gameObject.SendMessage("Initialise", Jetpacks[o].ConfirmText.text);
				// The selected jetpack, when owned, shows Deployed instead of Use.
				if (i == o) {
					Jetpacks[i].ConfirmText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Deployed");
					Jetpacks[i].ConfirmText.gameObject.SendMessage("Initialise", Jetpacks[i].ConfirmText.text);
				}
			}
		}
	}

	public void SetJetpackSetting () {
		TransmetedInfo.GetInfo(Jetpacks[i].Mesh, Jetpacks[i].Handling, Jetpacks[i].BoostSpeed, Jetpacks[i].TankSize);
		AffectJetpack();
		CheckButtonsStat ();
	}

	public void Check(){
		if(JetpackXmlManager.JetpackDB.list[i].PurchaseStat){
			JetpackXmlManager.JetpackDB.InUse = i;
			JetpackXmlManager.Save();
			MyAudioSource.clip = Use;
			MyAudioSource.Play();
		}
		else if(JetpackXmlManager.JetpackDB.Energy.Plotonium >= Jetpacks[i].Price){
			JetpackXmlManager.JetpackDB.list[i].PurchaseStat = true;
			// The price is deducted only after ownership is set; both reach disk through the Save
			// below.
			JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium - Jetpacks[i].Price;					
			JetpackXmlManager.JetpackDB.InUse = i;
			JetpackXmlManager.Save();
			PlotoniumGlobalText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
			MyAudioSource.clip = Unlock;
			MyAudioSource.Play();
		}
		else {
			ErrorPopup.gameObject.SetActive(true);
			ErrorPopupText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("LivesError2");
			ErrorPopupText.gameObject.SendMessage("Initialise", ErrorPopupText.text);
			i = JetpackXmlManager.JetpackDB.InUse;
		}

		// Runs even after an error, so the preview, the labels and TransmetedInfo fall back to the jetpack in use.
		SetJetpackSetting();
	}
}
