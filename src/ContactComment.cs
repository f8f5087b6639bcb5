/*
 * Posts a random localized contact line, with ImageToSend, to the InfoBox. This happens when a
 * Rock, Metal, Tree or Projectile object leaves this trigger while ControlSystem's player collider
 * is tagged Player and rising at 3 or more. Hold then blocks further comments for four seconds.
 */
using UnityEngine;
using SmartLocalization;
[System.Serializable]
public class ContactComment : MonoBehaviour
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
				// !(y < 3) means y >= 3: a rise of 2.5 shows nothing, while a rise of 3 shows a
				// comment.
				if  ( !(ControlSystem.RB.velocity.y < 3) && !Hold  )
				{
					Comment();
				}
			}
		}
	}

		public virtual     void Comment()
		{
			// The random value selects which Contact key is fetched and sent.
			The_comment = UnityEngine.Random.Range( 0, 4 );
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
			Hold = true;
			// Invoke finds Unhold by its name string, so renaming the method without changing this
			// string leaves Hold set for good.
			Invoke( "Unhold", 4 );
		}		

		public virtual     void Unhold()
		{
			Hold = false;
		}
}
