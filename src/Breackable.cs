/*
 * Breaks when a boosting player or a Sweeping object enters, spawning the break effect. An
 * unboosted player instead takes a hit through ControlSystem and gets the hit effect. Each effect
 * clone is destroyed after 5 seconds.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Breackable : MonoBehaviour 
{
		public GameObject Fx_Hit;
		public GameObject Fx_BreakableHit;

		private ControlSystem ControlSystem;

public virtual void OnEnable()
{
			// Read from Static on each enable, so ControlSystemStatic must be set before this
			// object activates.
			ControlSystem = Static.ControlSystemStatic;
}
	public virtual void OnTriggerEnter2D(Collider2D coll)
	  {
			if(coll.gameObject.tag == "Player")
			{
				if(ControlSystem.IsBoost)
				{
							GameObject CloneH = Instantiate(Fx_BreakableHit, coll.transform.position, Fx_BreakableHit.transform.rotation);
							Destroy(CloneH, 5);
							Destroy(gameObject);
				}
				else
				{
						ControlSystem.Hitted();
						GameObject Clone = Instantiate(Fx_Hit, coll.transform.position, Fx_Hit.transform.rotation);
						Destroy(Clone, 5);
				}
			}
	
			if(coll.gameObject.tag == "Sweeping")
			{
							GameObject CloneH = Instantiate(Fx_BreakableHit, coll.transform.position, Fx_BreakableHit.transform.rotation);
							Destroy(CloneH, 5);
							Destroy(gameObject);
			}
	  }

}
