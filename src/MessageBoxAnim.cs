/*
 * Each enable collapses the object to zero scale and grows it back to full size over one second;
 * Disappear shrinks it again but leaves it active.
 */
using UnityEngine;

[System.Serializable]
public class MessageBoxAnim : MonoBehaviour {

	public void OnEnable (){
	gameObject.transform.localScale=new Vector3(0,0,0);
		Appear();
	}
	
	public void Appear () {
		LeanTween.scale(gameObject,new Vector3(1,1,1),1);
	}
	
	public void Disappear () {
		LeanTween.scale(gameObject,new Vector3(0,0,0),1);
	}

}
