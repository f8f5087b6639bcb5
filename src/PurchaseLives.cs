/*
 * Sells a bundle of Value lives for Price plutonium through a two-tap button, with the saved life
 * count capped at 7. The first tap swaps the price for a confirm label and schedules Initialise to
 * restore the button after 3 seconds. A second tap within that time runs the Check coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class PurchaseLives : MonoBehaviour {
	public int Price;
	public int Value;
	public Text PriceText;
	public Text ValueText;
	public Text LivesCount;
	public TMP_Text Confirm;
	public bool Again;
	public TMP_Text ErrorPopupText;
	public PopupAnim ErrorPopup;
	public Text PlotoniumGlobalText;
	public JetpackXmlManager JetpackXmlManager;

	public new void OnEnable () {
		Initialise ();
	}

	public void Purchase () {
		// Cancels any pending reset, so an earlier timer cannot revert the label after this tap.
		CancelInvoke("Initialise");
		if (Confirm.gameObject.activeSelf)
			StartCoroutine(Check());
		else {
			PriceText.gameObject.SetActive(false);
			Confirm.gameObject.SetActive(true);
			Confirm.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Confirm").ToString();
			Confirm.gameObject.SendMessage("Initialise", Confirm.text);

			Invoke("Initialise", 3);
		}
	}

	public void Initialise () {
		PriceText.gameObject.SetActive(true);
		Confirm.gameObject.SetActive(false);
		transform.parent.gameObject.GetComponent<Button>().interactable = true;
		PriceText.text = Price.ToString();
		ValueText.text = Value.ToString();
	}

	public IEnumerator Check () {
		if(JetpackXmlManager.JetpackDB.Energy.Plotonium >= Price){
			// Lives are added first and rolled back if over the cap: with 6 lives and Value 2 the
			// total of 8 exceeds 7, so 2 is subtracted again and an error shows.
			JetpackXmlManager.JetpackDB.Lives.NumberOfLives = JetpackXmlManager.JetpackDB.Lives.NumberOfLives + Value;
			if (JetpackXmlManager.JetpackDB.Lives.NumberOfLives <= 7){
				JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium - Price;					
				PlotoniumGlobalText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
				LivesCount.text = (JetpackXmlManager.JetpackDB.Lives.NumberOfLives + ("/7"));
				AddedValueFX.CallAddValueFX(LivesCount.transform.position);
				// Disables the button until Initialise re-enables it; when Again is false, it
				// stays disabled.
				transform.parent.gameObject.GetComponent<Button>().interactable = false;
				Confirm.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Done").ToString();
				Confirm.gameObject.SendMessage("Initialise", Confirm.text);
				gameObject.SendMessage("ItemAcquired", Price);
				yield return new WaitForSeconds(0.5f);
				if (Again) Initialise();
			}
			else {
				JetpackXmlManager.JetpackDB.Lives.NumberOfLives = JetpackXmlManager.JetpackDB.Lives.NumberOfLives - Value;
				ErrorPopup.gameObject.SetActive(true);
				ErrorPopupText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("LivesError3");
				ErrorPopupText.gameObject.SendMessage("Initialise", ErrorPopupText.text);
			}
			// Saves in both capped branches, after the half-second wait on success; nothing is
			// saved when plutonium is short.
			JetpackXmlManager.Save();
		}
		else {
			ErrorPopup.gameObject.SetActive(true);
			ErrorPopupText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("LivesError2");
			ErrorPopupText.gameObject.SendMessage("Initialise", ErrorPopupText.text);
		}
	}
}
