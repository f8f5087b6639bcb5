/*
 * Rotates a wheel body each physics step and stops it during a timed effect. Touching a trigger
 * tagged "AMP" shows every child of AMPs and halts the spin for AMPTime seconds, then hides them
 * again and the spin resumes.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class DiskRotation : MonoBehaviour {

	public float Speed;
	private float Multiplier = 1;
	public bool Reverse;
	public bool IsAmp;
	public GameObject Wheel;
	public GameObject AMPs;
	public GameObject[] Fx_AMP;
	private Rigidbody2D RB;
	public JetpackXmlManager JetpackXmlManager;
	public float AMPTime = 4;
	
	public virtual void Awake()
	{
		RB = Wheel.GetComponent< Rigidbody2D >();
		// Reverse gives +1 and otherwise -1; with Speed 2 and Reverse off, the wheel turns -2
		// degrees each physics step.
		Multiplier = Reverse ? 1 : -1;
		Array.Resize(ref Fx_AMP, AMPs.transform.childCount);
		for (int i = 0; i < Fx_AMP.Length; i++) {
			Fx_AMP[i] = AMPs.transform.GetChild(i).gameObject;
			Fx_AMP[i].SetActive(false);
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (!IsAmp) RB.MoveRotation(RB.rotation+((Multiplier*Speed)));
	}
	
	public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "AMP") {
			IsAmp = true;
			int i = 0;
			for (; i < Fx_AMP.Length; i++) Fx_AMP[i].SetActive(true);
			yield return new WaitForSeconds(AMPTime);
			IsAmp = false;
			i = 0;
			for (; i < Fx_AMP.Length; i++) Fx_AMP[i].SetActive(false);
		}
	}
}
