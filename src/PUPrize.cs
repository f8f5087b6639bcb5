/*
 * A one-time collect button that adds AddedValue to the stored Plotonium and shows the new total
 * in the global label. OnEnable re-arms it, and the Collected flag with the disabled button blocks
 * repeat collection until then.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class PUPrize : MonoBehaviour
{
	public bool Collected;

	public float AddedValue;

	public Text PlotoniumGlobalText;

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
			// The float sum is truncated to int, so 100 + 0.9 gives 100.
			JetpackXmlManager.JetpackDB.Energy.Plotonium = (int)(JetpackXmlManager.JetpackDB.Energy.Plotonium + AddedValue);
			PlotoniumGlobalText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
			gameObject.GetComponent<Button>().interactable = false;
			GetComponent<AudioSource>().Play();
			CollectText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Done").ToString();
			Collected = true;
		}
	}
}
