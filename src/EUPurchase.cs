/*
 * A two-click purchase button that trades Plotonium for energy units. The first Purchase call
 * swaps the price label for a localized confirm label. A second call while that label is showing
 * starts Check, which spends the price when the balance covers it, saves, refreshes both global
 * counters and, with Again set, re-arms the offer after two seconds through Initialise. A short
 * balance opens the error popup instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class EUPurchase : MonoBehaviour
{
	public int Price;

	public Text PriceText;

	public float AddedValue;

	public Text AddedValueText;

	public Text Confirm;

	public bool Again;

	public Text ErrorPopupText;

	public PopupAnim ErrorPopup;

	public Text EUGlobalText;

	public Text PlotoniumGlobalText;

	public JetpackXmlManager JetpackXmlManager;

	public virtual void OnEnable()
	{
		Initialise();
	}

	public virtual void Purchase()
	{
		// The active Confirm label is the only state recording that the first click already
		// happened.
		if (Confirm.gameObject.activeSelf)
		{
			StartCoroutine(Check());
			return;
		}
		PriceText.gameObject.SetActive(false);
		Confirm.gameObject.SetActive(true);
		Confirm.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Confirm").ToString();
	}

	public virtual void Initialise()
	{
		AddedValueText.text = AddedValue.ToString();
		PriceText.text = Price.ToString();
		PriceText.gameObject.SetActive(true);
		Confirm.gameObject.SetActive(false);
		// The Button sits on the parent object, not on this one; Check disables that same Button
		// after a sale.
		transform.parent.gameObject.GetComponent<Button>().interactable = true;
	}

	public virtual IEnumerator Check()
	{
		// An equal balance is enough: 50 Plotonium buys a price of 50 and leaves 0.
		if (JetpackXmlManager.JetpackDB.Energy.Plotonium >= Price)
		{
			JetpackXmlManager.JetpackDB.Energy.EnergyUnits = (int)(JetpackXmlManager.JetpackDB.Energy.EnergyUnits + AddedValue);
			JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium - Price;
			JetpackXmlManager.Save();
			PlotoniumGlobalText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
			EUGlobalText.text = JetpackXmlManager.JetpackDB.Energy.EnergyUnits.ToString();
			transform.parent.gameObject.GetComponent<Button>().interactable = false;
			GetComponent<AudioSource>().Play();
			Confirm.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Done").ToString();
			// Without Again, the button stays disabled with the localized Done text until OnEnable
			// runs again.
			yield return new WaitForSeconds(2);
			if (Again)
			{
				Initialise();
			}
		}
		else
		{
			ErrorPopup.gameObject.SetActive(true);
			ErrorPopupText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("LivesError2");
		}
	}
}
