/*
 * Turns contact with a plant or plant trunk into a shake of the plant's physics body and a random
 * reward. OnTriggerEnter2D picks the case by tag and calls Dice, which NukeCollision also calls
 * directly. Dice disables the plant's box colliders, tweens the body's rotation, rolls for energy
 * or plutonium, shows the gain with a bonus display object taken from the shared Pool, and saves
 * through JetpackXmlManager. Pool is read from Static in Awake, so Static.Pool has to be assigned
 * by then.
 */
using System;
using UnityEngine;

[Serializable]
public class PlantsContact : MonoBehaviour
{
	public LeanTweenType EaseType;
	public GameObject EURepulseFX;
	public Sprite Add1;
	public Sprite Add5;
	public Sprite Add10;
	private GameObject CloneEURepulseFX;
	/// <summary>
	/// Public state that each Dice call overwrites; it holds the kind of the last plant hit.
	/// </summary>
	public bool IsTrunk;
	private GameObject PalmRoot;
	public Color EUColor;
	public Color PUColor;
	public MegaNukeSystem MegaNukeSystem;
	public JetpackXmlManager JetpackXmlManager;
	public Pool Pool;
	public virtual void Awake()
	{
		Pool = Static.Pool;
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Plant")
		{
			Dice(coll.gameObject,false);
		}
		else if(coll.gameObject.tag == "PlantTrunk")
		{
			Dice(coll.gameObject,true);
		}
	}

	/// <summary>
	/// NewValue tells whether Plant is a trunk; trunks shake their parent's body instead of their
	/// own. Plant colliders are turned off so one plant pays out only once.
	/// </summary>
	public virtual void Dice(GameObject Plant, bool NewValue)
	{
		IsTrunk = NewValue;
		// Only the BoxCollider2D components on the touched object are disabled; for a trunk, the
		// parent's colliders stay on.
		var Colliders = Plant.GetComponents<BoxCollider2D>();
		Rigidbody2D PlantRB = null;
		if(IsTrunk)
		{
			// The parent must carry a Rigidbody2D, since its rotation is read for the tween just
			// below.
			PalmRoot = Plant.transform.parent.transform.gameObject;
			PlantRB = PalmRoot.GetComponent<Rigidbody2D>();
			for(int n = 0; n < Colliders.Length; n++)
			{
				Colliders[n].enabled = false;
			}
			// Shakes 2 degrees over 0.2 s and back once, through MoveRotation so physics follows.
			LeanTween.value(PalmRoot,PlantRB.rotation,PlantRB.rotation + 2,0.2f).setEase(LeanTweenType.easeShake).setLoopPingPong(1).setOnUpdate((float NewRotation) =>
				{
					PlantRB.MoveRotation(NewRotation);
				});
		}
		else
		{
			PlantRB = Plant.gameObject.GetComponent<Rigidbody2D>();
			for(int n = 0; n < Colliders.Length; n++)
			{
				Colliders[n].enabled = false;
			}
			LeanTween.value(Plant,PlantRB.rotation,PlantRB.rotation + 2,0.2f).setEase(LeanTweenType.easeShake).setLoopPingPong(1).setOnUpdate((float NewRotation) =>
				{
					PlantRB.MoveRotation(NewRotation);
				});
		}
		// Roll 0 to 99: 0–5 gives +10 EU (6%), 6–20 +5 EU (15%), 21–50 +1 EU (30%), 51–55 +5
		// plutonium (5%), 56–65 +1 plutonium (10%), and 66–99 gives nothing (34%).
		int Odd = UnityEngine.Random.Range(0,100);
		if(Odd >= 0 && Odd <= 5)
		{
			// Color and sprite are set before SetActive, because the Pool leaves activation to the
			// caller.
			CloneEURepulseFX = Pool.CallBonusDisplayFX(Plant.transform.position);
			CloneEURepulseFX.GetComponent<EUBonusFx>().TextColor = EUColor;
			CloneEURepulseFX.GetComponent<EUBonusFx>().FX(Add10);
			CloneEURepulseFX.SetActive(true);
			// EU gains go only through Static.EUStat and leave MegaNukeSystem unchanged.
			Static.EUStat.AddTrigered(10);
		}
		if(Odd > 5 && Odd <= 20)
		{
			CloneEURepulseFX = Pool.CallBonusDisplayFX(Plant.transform.position);
			CloneEURepulseFX.GetComponent<EUBonusFx>().TextColor = EUColor;
			CloneEURepulseFX.GetComponent<EUBonusFx>().FX(Add5);
			CloneEURepulseFX.SetActive(true);
			Static.EUStat.AddTrigered(5);
		}
		if(Odd > 20 && Odd <= 50)
		{
			CloneEURepulseFX = Pool.CallBonusDisplayFX(Plant.transform.position);
			CloneEURepulseFX.GetComponent<EUBonusFx>().TextColor = EUColor;
			CloneEURepulseFX.GetComponent<EUBonusFx>().FX(Add1);
			CloneEURepulseFX.SetActive(true);
			Static.EUStat.AddTrigered(1);
		}
		if(Odd > 50 && Odd <= 55)
		{
			CloneEURepulseFX = Pool.CallBonusDisplayFX(Plant.transform.position);
			// Plutonium rewards reuse the Add5 and Add1 sprites and differ from EU ones on screen
			// only by PUColor.
			CloneEURepulseFX.GetComponent<EUBonusFx>().TextColor = PUColor;
			CloneEURepulseFX.GetComponent<EUBonusFx>().FX(Add5);
			CloneEURepulseFX.SetActive(true);
			// Plutonium goes both to the saved store and to the MegaNukeSystem count.
			JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium + 5;
			MegaNukeSystem.PUCollected = MegaNukeSystem.PUCollected + 5;
		}
		if(Odd > 55 && Odd <= 65)
		{
			CloneEURepulseFX = Pool.CallBonusDisplayFX(Plant.transform.position);
			CloneEURepulseFX.GetComponent<EUBonusFx>().TextColor = PUColor;
			CloneEURepulseFX.GetComponent<EUBonusFx>().FX(Add1);
			CloneEURepulseFX.SetActive(true);
			JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium + 1;
			MegaNukeSystem.PUCollected = MegaNukeSystem.PUCollected + 1;
		}
		// Saves on every hit, including when nothing was won.
		JetpackXmlManager.Save();
	}
}
