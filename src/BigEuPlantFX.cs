using System;
using UnityEngine;

[System.Serializable]
public class BigEuPlantFX : MonoBehaviour 
{
		public GameObject[] Elements;
		public GameObject MyFX;
		private GameObject MyFXClone;
		private int i;

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
           i = 0;			
			// The effect starts at the first element and then hops from element to element.
			MyFXClone = Instantiate(MyFX, Elements[i].transform.position, MyFX.transform.rotation);
			FX();
		}
	}

	public virtual void FX()
	{
		LeanTween.move(MyFXClone, Elements[i].transform.position, 0.3f).setOnComplete(DestroyElement);
	}
	
	/// <summary>
	/// Called when each move completes; it removes the element just reached and then starts the
	/// move to the next one.
	/// </summary>
	public virtual void DestroyElement()
	{
		Destroy(Elements[i]);
		i++;
		if( i >= Elements.Length )
		{
				// After the last element the effect clone is destroyed and the index is reset.
				Destroy(MyFXClone);
				i = 0;
		}
		else FX();
	}

}
