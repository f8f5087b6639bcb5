/*
 * Gives each object tagged EU that enters this trigger an IsMagnet component, checking first so
 * that no object gets a second one.
 */
using UnityEngine;

[System.Serializable]
public class MagnetActive : MonoBehaviour {

	public void Start () {
		
	}

	public void OnTriggerEnter2D  (Collider2D coll  ){
		if(coll.gameObject.tag=="EU" && coll.gameObject.GetComponent<IsMagnet>()==null){
			coll.gameObject.AddComponent<IsMagnet>();
		}
	}
	
}
