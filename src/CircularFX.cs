/*
 * Half a second after the player enters, shows and spins the first child and adds 5 to
 * Static.EUStat, with a pooled display for the bonus.
 */
using System;
using System.Collections.Generic;
using System.Collections; //For IEnumerator
using UnityEngine;

[System.Serializable]
public class CircularFX : MonoBehaviour 
{
		public float OneLapTime;
		private GameObject FX;
		public JetpackXmlManager JetpackXmlManager;
		private GameObject CloneEURepulseFX;
		public Sprite Add5;
		public Color EUColor;
		public Pool Pool;

		public virtual void OnEnable()
		{
			// The child is hidden on each enable, so the ring shows only after an entry.
			FX = transform.GetChild(0).gameObject;
			FX.SetActive(false);
		}

		public virtual IEnumerator  OnTriggerEnter2D(Collider2D coll)
		{
			if(coll.gameObject.tag == "Player")
			{
				yield return new WaitForSeconds(0.5f);
				FX.SetActive(true);
				// Adds 5 energy units (through EUStat below) on every player entry, with no guard against repeats.
				CloneEURepulseFX = Pool.CallBonusDisplayFX(transform.position);
				CloneEURepulseFX.GetComponent<EUBonusFx>().FX(Add5);
				CloneEURepulseFX.SetActive( true );
				Static.EUStat.AddTrigered(5);
				// No loop is set, so the ring turns once over OneLapTime.
				LeanTween.rotateAround (FX, Vector3.forward, 360, OneLapTime);
			}
		}

}
