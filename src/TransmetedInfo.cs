/*
 * Looks up the jetpack that the database marks as in use in JetpackPurchase's array, and stores
 * its mesh and three stats in static fields that other scripts can read without holding a
 * reference. LoadTutorial loads the tutorial scene by name.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

[Serializable]
public class TransmetedInfo : MonoBehaviour {

	[NonSerialized]
	public static GameObject JetpackMesh;
	[NonSerialized]
	public static float Handling;
	[NonSerialized]
	public static float BoostSpeed;
	[NonSerialized]
	public static float TankSize;
	public JetpackXmlManager JetpackXmlManager;
	public JetpackPurchase JetpackPurchase;
	
	/// <summary>
	/// Copies the stats of the jetpack in use into statics so they survive into the next loaded
	/// scene.
	/// </summary>
	public virtual void Awake()
	{
		// InUse is used as an index four times, so it must fall within the Jetpacks array or Awake
		// throws.
		GetInfo(JetpackPurchase.Jetpacks[JetpackXmlManager.JetpackDB.InUse].Mesh, JetpackPurchase.Jetpacks[JetpackXmlManager.JetpackDB.InUse].Handling, JetpackPurchase.Jetpacks[JetpackXmlManager.JetpackDB.InUse].BoostSpeed, JetpackPurchase.Jetpacks[JetpackXmlManager.JetpackDB.InUse].TankSize);
	}
	
	/// <summary>
	/// The arguments are stored by position: mesh, handling, boost speed, then tank size.
	/// </summary>
	public virtual void GetInfo(GameObject NewValue1, float NewValue2, float NewValue3, float NewValue4)
	{
		TransmetedInfo.JetpackMesh = NewValue1;
		TransmetedInfo.Handling = NewValue2;
		TransmetedInfo.BoostSpeed = NewValue3;
		TransmetedInfo.TankSize = NewValue4;
	}
	
	public virtual void LoadTutorial()
	{
		SceneManager.LoadScene("Tutorial");
	}
}
