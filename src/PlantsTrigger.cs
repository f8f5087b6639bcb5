/*
 * Spawns a pooled plant effect from the shared Static.Pool at the position of each Plant or
 * PlantTrunk object it touches.
 */
using System;
using UnityEngine;

[Serializable]
public class PlantsTrigger : MonoBehaviour
{
	public Pool Pool;
	public virtual void Awake()
	{
		Pool = Static.Pool;
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Plant" || coll.gameObject.tag == "PlantTrunk")
		{
			Pool.CallOriginalPlantsTriggerFX(coll.gameObject.transform.position);
		}
	}
}
