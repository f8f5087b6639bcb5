/*
 * Reacts to objects entering this object's 2D trigger according to their tag: EU, BigEU, and the
 * magnet, spin, shield, mega nuke and AMP pickups. A matched pickup fires its action through the
 * linked system, the pool or the jetpack data. It also gets a particle and sound effect, and the
 * pickup is destroyed. A GameObject carries a single tag, so at most one branch acts per contact.
 */
using UnityEngine;
[System.Serializable]
public class CollisionPickables : MonoBehaviour
{
		public MagnetSystem MagnetSystem;
		public ShieldSystem ShieldSystem;
		public AMPSystem AMPSystem;
		public MegaNukeSystem MegaNukeSystem;
		public GameObject AMPFX;
		public GameObject EUBigFX;
		public GameObject GenericFX;
		public GameObject SpinFX;
		public GameObject MegaNukeFX;
		public GameObject MagnetFX;
		public GameObject ShieldFX;
		public int AddedValue;
		public JetpackXmlManager JetpackXmlManager;
		public Pool Pool;
		/// <summary>
		/// Holds only the latest spawned effect; each one has its five-second Destroy already
		/// queued, so overwriting it drops nothing.
		/// </summary>
		GameObject CloneFX;
		/// <summary>
		/// Gives new components an AddedValue of 1; a value serialized in the inspector replaces it
		/// when the component loads.
		/// </summary>
		public CollisionPickables()
		{
				AddedValue = 1;
		}
		
	public virtual     void OnTriggerEnter2D( Collider2D coll  )
	{
		if  ( coll.gameObject.tag == "EU"  )
		{
			// Plain EU uses the Pool's effect at the pickup's position, while BigEU below
			// instantiates its prefabs directly.
			Pool.CallEUFX( coll.gameObject.transform.position );
			Static.EUStat.AddTrigered( AddedValue );
			Object.Destroy( coll.gameObject );
		}
		if  ( coll.gameObject.tag == "BigEU"  )
		{
			GameObject GenericFXClone = Object.Instantiate( GenericFX, coll.transform.position, GenericFX.transform.rotation );
			CloneFX = Object.Instantiate( EUBigFX, coll.transform.position, EUBigFX.transform.rotation );
			CloneFX.GetComponent<ParticleSystem>().Play();
			CloneFX.GetComponent<AudioSource>().Play();
			// BroadcastMessage calls any TriggerThis method on the generic clone and on its
			// children.
			GenericFXClone.BroadcastMessage ("TriggerThis");
			Object.Destroy( CloneFX, 5 );
			Object.Destroy( coll.gameObject );
		}
		if  ( coll.gameObject.tag == "MagnetPickup"  )
		{
			this.MagnetSystem.Magnet();
			// Pickup effects spawn at this object's position rather than the pickup's, so they
			// appear on the collector.
			CloneFX = Object.Instantiate( MagnetFX, transform.position, MagnetFX.transform.rotation );
			CloneFX.GetComponent<ParticleSystem>().Play();
			CloneFX.GetComponent<AudioSource>().Play();
			Object.Destroy( CloneFX, 5 );
			Object.Destroy( coll.gameObject );
		}
		if  ( coll.gameObject.tag == "SpinPickup"  )
		{
			// Adds one spin but caps the stored count at 10: 4 becomes 5, while 10 stays 10.
			JetpackXmlManager.JetpackDB.Spins = Mathf.Clamp( (JetpackXmlManager.JetpackDB.Spins + 1), 0, 10 );
			CloneFX = Object.Instantiate( SpinFX, transform.position, MagnetFX.transform.rotation );
			CloneFX.GetComponent<ParticleSystem>().Play();
			CloneFX.GetComponent<AudioSource>().Play();
			Object.Destroy( CloneFX, 5 );
			Object.Destroy( coll.gameObject );
		}
		if  ( coll.gameObject.tag == "ShieldPickup"  )
		{
			ShieldSystem.Shield();
			CloneFX = Object.Instantiate( ShieldFX, transform.position, ShieldFX.transform.rotation );
			CloneFX.GetComponent<ParticleSystem>().Play();
			CloneFX.GetComponent<AudioSource>().Play();
			Object.Destroy( CloneFX, 5 );
			Object.Destroy( coll.gameObject );
		}
		if  ( coll.gameObject.tag == "MegaNukePickup"  )
		{
			MegaNukeSystem.Nuke();
			CloneFX = Object.Instantiate( MegaNukeFX, transform.position, MegaNukeFX.transform.rotation );
			CloneFX.GetComponent<ParticleSystem>().Play();
			CloneFX.GetComponent<AudioSource>().Play();
			Object.Destroy( CloneFX, 5 );
			Object.Destroy( coll.gameObject );
		}
		if  ( coll.gameObject.tag == "AMPPickup"  )
		{
			AMPSystem.AMPRelease();
			CloneFX = Object.Instantiate( AMPFX, transform.position, AMPFX.transform.rotation );
			CloneFX.GetComponent<ParticleSystem>().Play();
			CloneFX.GetComponent<AudioSource>().Play();
			Object.Destroy( CloneFX, 5 );
			Object.Destroy( coll.gameObject );
		}
	}
}
