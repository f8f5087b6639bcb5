/*
 * Posts a random localized contact line, with ImageToSend, to the InfoBox. This happens when a
 * Rock, Metal, Tree or Projectile object leaves this trigger while ControlSystem's player collider
 * is tagged Player and its body rises at 3 or more. A coroutine keeps Hold raised for three
 * seconds after each comment, blocking new ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;
[System.Serializable]
public class Commentary2 : UnityEngine.MonoBehaviour
{
		public ControlSystem ControlSystem;
		bool Hold;
		public InfoBox InfoBox;
		public Sprite ImageToSend;
		int The_comment;
		
	public virtual     void OnTriggerExit2D( Collider2D coll  )
	{
		if  ( coll.gameObject.tag == "Rock" || coll.gameObject.tag == "Metal" || coll.gameObject.tag == "Tree" || coll.gameObject.tag == "Projectile"  )
		{
			if  ( ControlSystem.PlayerCollision.tag == "Player"  )
			{
				// !(y < 3) means y >= 3: rising at 2.5 shows nothing, while rising at 3 shows a
				// comment.
				if  ( !(ControlSystem.RB.velocity.y < 3) && !Hold  )
				{
					StartCoroutine(Comment());
				}
			}
		}
	}		

		public virtual IEnumerator Comment()
		{
			// The random value picks which Contact key is looked up and sent.
			The_comment = UnityEngine.Random.Range( 0, 5 );
			if  ( The_comment == 0  )
			{
				this.InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue( "Contact1" ), ImageToSend );
			}
			if  ( The_comment == 1  )
			{
				this.InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue( "Contact2" ), ImageToSend );
			}
			if  ( The_comment == 2  )
			{
				this.InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue( "Contact3" ), ImageToSend );
			}
			if  ( The_comment == 3  )
			{
				this.InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue( "Contact4" ), ImageToSend );
			}
			if  ( The_comment == 4  )
			{
				this.InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue( "Contact5" ), ImageToSend );
			}
			if  ( The_comment == 5  )
			{
				this.InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue( "Contact6" ), ImageToSend );
			}
			// Hold rises only after the message is sent and drops when the wait ends; deactivating
			// the GameObject mid-wait stops the coroutine and leaves Hold set.
			Hold = true;
			yield return new WaitForSeconds(3);
			Hold = false;
		}
}
