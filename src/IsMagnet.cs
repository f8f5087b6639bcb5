/*
 * Pulls this object's rigidbody toward Static.MagnetCollision every frame, at a speed that ramps
 * from 1 up to 70 over the first second after enabling.
 */
using UnityEngine;

[System.Serializable]
public class IsMagnet : MonoBehaviour {

	public int Speed;

	private Rigidbody2D RB;

	public  void OnEnable () {
		Speed=70;
		RB = GetComponent<Rigidbody2D>();
		LeanTween.value(this.gameObject,1,Speed,1).setOnUpdate(SpeedUpdate);
	}

	public  void SpeedUpdate ( float NewValue ) {
		// Truncated to int, so a tween value of 35.9 moves the body at 35 units per second.
		Speed=(int)NewValue;
	}

	public  void Update () {
		RB.MovePosition(Vector2.MoveTowards(RB.position,new Vector2(Static.MagnetCollision.transform.position.x,Static.MagnetCollision.transform.position.y ),Time.deltaTime*Speed));
	}

}
