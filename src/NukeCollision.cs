/*
 * Passes each plant it touches to PlantsContact.Dice, with the second argument true for
 * PlantTrunk-tagged objects and false for Plant-tagged ones.
 */
using System;
using UnityEngine;

[Serializable]
public class NukeCollision : MonoBehaviour
{
	public PlantsContact PlantsContact;
	public virtual void Start()
	{
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Plant")
		{
			PlantsContact.Dice(coll.gameObject,false);
		}
		else if(coll.gameObject.tag == "PlantTrunk")
		{
			PlantsContact.Dice(coll.gameObject,true);
		}
	}
}
