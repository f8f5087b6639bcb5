/*
 * Deactivates its GameObject three seconds after each enable.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AutoDisable : MonoBehaviour 
{
	public virtual void OnEnable()
	{
			Invoke("Disable", 3);
	}

	public virtual void Disable()
	{
		gameObject.SetActive( false );
	}

}
