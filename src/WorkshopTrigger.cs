/*
 * Each time the object is enabled, three UI labels are refreshed from the jetpack database, so
 * they show its values at that moment.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class WorkshopTrigger : MonoBehaviour {

	public UnityEngine.UI.Text GlobalPu;
	public UnityEngine.UI.Text GlobalLives;
	public UnityEngine.UI.Text GlobalGrades;
	public JetpackXmlManager JetpackXmlManager;
	
	public virtual void OnEnable()
	{
		// Each label is optional, and a null one is skipped.
		if (GlobalPu != null) GlobalPu.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
		// Lives are shown out of a fixed maximum of 7.
		if (GlobalLives != null) GlobalLives.text = JetpackXmlManager.JetpackDB.Lives.NumberOfLives.ToString() + "/7";
		if (GlobalGrades != null) GlobalGrades.text = JetpackXmlManager.JetpackDB.Score.Grade.ToString();
	}
}
