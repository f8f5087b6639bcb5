/*
 * Handles this object's trigger hits on Rock, Tree, Metal and Electric objects. Outside the
 * Tutorial scene, each calls ControlSystem.Hitted and spawns the matching effect, destroyed after
 * 5 seconds. In Tutorial it calls Death.Resume instead.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class CollisionObstacles : MonoBehaviour 
{
	public GameObject RockFX, TreeFX, MetalFX, ElectricFX;

	public ControlSystem ControlSystem;
	private GameObject ScrabFXClone;
	private GameObject CloneFx;


public virtual void OnTriggerEnter2D(Collider2D coll)
	{



		// The own-tag check means all four branches act only when this component sits on an object
		// tagged Player.
		if(coll.gameObject.tag == "Rock" && gameObject.tag == "Player")
		{
			// The scene is matched by its exact name, so any other scene name takes the hit path.
			if(SceneManager.GetActiveScene().name != "Tutorial" )
			{

				ControlSystem.Hitted();
				// CloneFx is overwritten by each branch, but each clone's destruction is already
				// scheduled.
				CloneFx = Instantiate(RockFX, transform.position, RockFX.transform.rotation);
				Destroy(CloneFx, 5);
			}
			else
				ControlSystem.Death.Resume();
		}

		if(coll.gameObject.tag == "Tree" && gameObject.tag == "Player")
		{
			if(SceneManager.GetActiveScene().name != "Tutorial" )
			{
				ControlSystem.Hitted();
				CloneFx = Instantiate(TreeFX, transform.position, TreeFX.transform.rotation);
				Destroy(CloneFx, 5);
			}
			else
				ControlSystem.Death.Resume();
		}

		if(coll.gameObject.tag == "Metal" && gameObject.tag == "Player")
		{
			if(SceneManager.GetActiveScene().name != "Tutorial" )
			{
				ControlSystem.Hitted();
				CloneFx = Instantiate(MetalFX, transform.position, MetalFX.transform.rotation);
				Destroy(CloneFx, 5);
			}
			else
				ControlSystem.Death.Resume();
		}

		if(coll.gameObject.tag == "Electric" && gameObject.tag == "Player")
		{
			if(SceneManager.GetActiveScene().name != "Tutorial" )
			{
				ControlSystem.Hitted();
				CloneFx = Instantiate(ElectricFX, transform.position, ElectricFX.transform.rotation);
				Destroy(CloneFx, 5);
			}

			else
				ControlSystem.Death.Resume();
		}

	}

}
