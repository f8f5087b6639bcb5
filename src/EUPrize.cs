/*
 * A one-time collect button that adds AddedValue to the stored energy units. OnEnable re-arms it
 * each time it is shown, and the Collected flag together with the disabled button stop repeat
 * clicks from adding again.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class EUPrize : MonoBehaviour
{
	public bool Collected;

	public float AddedValue;

	public Text CollectText;

	public JetpackXmlManager JetpackXmlManager;

	public virtual void OnEnable()
	{
		Collected = false;
		gameObject.GetComponent<Button>().interactable = true;
		CollectText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Collect").ToString();
	}

	public virtual void AddPrize()
	{
		if (!Collected)
		{
			// The float sum is cast to int, so a fractional AddedValue truncates: 10 + 2.7 gives
			// 12.
			JetpackXmlManager.JetpackDB.Energy.EnergyUnits = (int)(JetpackXmlManager.JetpackDB.Energy.EnergyUnits + AddedValue);
			gameObject.GetComponent<Button>().interactable = false;
			GetComponent<AudioSource>().Play();
			CollectText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Done").ToString();
			Collected = true;
		}
	}
}
