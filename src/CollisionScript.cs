/*
 * Turns obstacle contacts into hits. When this object is tagged Player and the other collider is
 * Rock, Tree, Metal or Electric, it reports the hit to ControlSystem. It then spawns that
 * material's effect at its own position and removes the effect after five seconds.
 */
using UnityEngine;
[System.Serializable]
public class CollisionScript : MonoBehaviour
{
		public GameObject RockFX;
		public GameObject TreeFX;
		public GameObject MetalFX;
		public GameObject ElectricFX;
		public ControlSystem ControlSystem;
		GameObject ScrabFXClone;
		/// <summary>
		/// Only the latest effect is kept here; its timed Destroy is already scheduled, so
		/// replacing it loses nothing.
		/// </summary>
		GameObject CloneFx;
		
	public virtual     void OnTriggerEnter2D( Collider2D coll  )
	{
		// While this object carries any other tag, obstacle contacts cause neither a hit nor an
		// effect.
		if  ( gameObject.tag == "Player"  )
		{
			if  ( coll.gameObject.tag == "Rock" && gameObject.tag == "Player"  )
			{
				ControlSystem.Hitted();
				CloneFx = Object.Instantiate( RockFX, transform.position, RockFX.transform.rotation );
				Object.Destroy( CloneFx, 5 );
			}
			if  ( coll.gameObject.tag == "Tree" && gameObject.tag == "Player"  )
			{
				ControlSystem.Hitted();
				CloneFx = Object.Instantiate( TreeFX, transform.position, TreeFX.transform.rotation );
				Object.Destroy( CloneFx, 5 );
			}
			if  ( coll.gameObject.tag == "Metal" && gameObject.tag == "Player"  )
			{
				ControlSystem.Hitted();
				CloneFx = Object.Instantiate( MetalFX, transform.position, MetalFX.transform.rotation );
				Object.Destroy( CloneFx, 5 );
			}
			if  ( coll.gameObject.tag == "Electric" && gameObject.tag == "Player"  )
			{
				ControlSystem.Hitted();
				CloneFx = Object.Instantiate( ElectricFX, transform.position, ElectricFX.transform.rotation );
				Object.Destroy( CloneFx, 5 );
			}
		}
	}
}
