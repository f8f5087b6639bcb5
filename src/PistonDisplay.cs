/*
 * While triggered, each physics step estimates how long the player needs to reach this marker at
 * its current vertical speed. It shows that time in green, or "can't make it" in red, depending on
 * how many Piston.PistonCloseTime periods fit into it. Entering and leaving with the Player,
 * Clignoting or Sweeping tags toggles the estimate, and the object deactivates itself once the
 * player passes above it or is hit.
 */
using System;
using UnityEngine;

[Serializable]
public class PistonDisplay : MonoBehaviour
{
	public Piston MyPiston;
	public GameObject Player;
	public ControlSystem ControlSystem;
	public float PlayerSpeed;
	public float ImpactTime;
	public float Distance;
	public TextMesh Display;
	public int Rounds;
	public bool Triggered;
	public virtual void Start()
	{
		Display.GetComponent<Renderer>().sortingLayerName = "fx";
		Debug.Log("Piston.PistonCloseTime" + Piston.PistonCloseTime);
		Debug.Log("Piston.PistonOpenTime" + Piston.PistonOpenTime);
	}

	public virtual void FixedUpdate()
	{
		if(Triggered)
		{
			Distance = Vector3.Distance(transform.position,new Vector3(Player.transform.position.x,Player.transform.position.y + 0.7f,Player.transform.position.z));
			PlayerSpeed = ControlSystem.RB.velocity.y;
			// Seconds until the player reaches the display at current upward speed; the target
			// sits 0.7 above the player's origin. A zero speed (a hit) divides to infinity: no reading.
			ImpactTime = Distance / PlayerSpeed;
			if(Piston.PistonCloseTime > 0 && !float.IsInfinity(ImpactTime))
			{
				// Convert.ToInt32 rounds to nearest, with ties to even: with a close time of 1,
				// 2.4 s gives 2 (even, green) and 3.4 s gives 3 (odd, red).
				Rounds = Convert.ToInt32((ImpactTime / Piston.PistonCloseTime));
				if(Rounds % 2 == 0)
				{
					Display.text = ImpactTime.ToString("F1") + "s";
					Display.color = Color.green;
				}
				if(Rounds % 2 != 0)
				{
					Display.text = "can\'t make it";
					Display.color = Color.red;
				}
			}
			Debug.Log("RoundsModulo" + Rounds % 2);
			if(Player.transform.position.y > transform.position.y || ControlSystem.IsHitted)
			{
				Triggered = false;
				gameObject.SetActive(false);
			}
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "Sweeping")
		{
			Triggered = true;
		}
	}

	public virtual void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "Sweeping")
		{
			Triggered = false;
		}
	}
}
