/*
 * Moves the body right by Speed each physics step and turns it one degree per step. On enable it
 * starts at a whole x from -8 to 7 with a speed between MinSpeed and MaxSpeed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AstroidAnimation : MonoBehaviour 
{


		public float MaxSpeed;
		public float MinSpeed;
		private float Speed;
		private Rigidbody2D RB;

public virtual void OnEnable()
{
			RB = GetComponent<Rigidbody2D>();
			float RBx = UnityEngine.Random.Range(-8, 8);
			Vector2 _position = RB.position;
			_position.x = RBx;
			RB.position = _position;
			Speed = UnityEngine.Random.Range(MinSpeed, MaxSpeed);
}

private bool ReachedMax;




public virtual void Initialise()
{
			int RBx = -8;
			Vector2 _position = RB.position;
			_position.x = RBx;
			RB.MovePosition(_position);
			ReachedMax = false;
}




	public virtual void FixedUpdate()
	{
                RB.MovePosition(new Vector2(RB.position.x + Speed, RB.position.y)); 
                RB.MoveRotation(RB.rotation + 1);
				// Past x = 8, Initialise requests x = -8 and clears the flag again, so the wrap
				// repeats on every pass.
				if(RB.position.x > 8 && !ReachedMax)
				{
					ReachedMax = true;
					Initialise();
				}
	}

}
