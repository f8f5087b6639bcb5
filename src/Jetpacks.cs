/*
 * A plain serializable record for one shop jetpack: its price and grade requirement, its flight
 * stats, and the UI and mesh objects that display it.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class Jetpacks
{
	public int Price;

	public Button MyButton;

	[HideInInspector]
	public GameObject GradeScarf;

	[HideInInspector]
	public TMP_Text GradeScarfText;

	public int GradeNeeded;

	public float Handling;

	public float BoostSpeed;

	public float TankSize;

	public Text PriceText;

	public TMP_Text ConfirmText;

	public GameObject Mesh;

	public Jetpacks()
	{
	}
}
