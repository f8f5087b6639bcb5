/*
 * Awards a rating comment when the player passes upward through this trigger. Entering while
 * moving up arms On, and leaving while still moving up shows TheRate's localized text and plays
 * its clip. Any enter, stay or exit of a Clignoting object clears On, so no reward follows unless
 * a new upward entry re-arms it.
 */
using UnityEngine;
using TMPro;
using SmartLocalization;
/// <summary>
/// Each value pairs with one text key, from Star1 for nice to Star6 for extraordinary, and with the
/// AudioClip element at the same position, 0 to 5.
/// </summary>
public enum Rate{
nice,
good,
amazing,
excellent,
fantastic,
extraordinary}
[System.Serializable]
public class Commentater : MonoBehaviour
{
		public ControlSystem ControlSystem;
		public TMP_Text CommentText;
		bool On;
		public Rate TheRate;
		/// <summary>
		/// Needs an element for TheRate's position; a shorter array throws in Recompence, after the
		/// text is already shown.
		/// </summary>
		public AudioClip[] AudioClip;
		public AudioSource MyAudioSource;
		
	public virtual     void OnTriggerEnter2D( Collider2D coll  )
	{
		if  ( coll.gameObject.tag == "Player"  )
		{
			// A vertical velocity of zero or below, falling or still, leaves On unchanged.
			if  ( !(ControlSystem.RB.velocity.y <= 0)  )
			{
				On = true;
			}
		}
		if  ( coll.gameObject.tag == "Clignoting"  )
		{
			On = false;
		}
	}
	
		public virtual void OnTriggerExit2D( Collider2D coll )
		{
			if  ( coll.gameObject.tag == "Player"  )
			{
				if  ( !(ControlSystem.RB.velocity.y <= 0)  )
				{
					if  ( On  )
					{
						Recompence();
					}
					// On is cleared after every upward exit, whether or not a reward fired, so one
					// entry yields at most one reward.
					On = false;
				}
			}
			if  ( coll.gameObject.tag == "Clignoting"  )
			{
				On = false;
			}
		}		

		public virtual     void OnTriggerStay2D( Collider2D coll  )
		{
			if  ( coll.gameObject.tag == "Clignoting"  )
			{
				On = false;
			}
		}
		
		public virtual     void Recompence()
		{
			CommentText.gameObject.SetActive( true );
			if  ( TheRate == Rate.nice  )
			{
				CommentText.text = LanguageManager.Instance.GetTextValue( "Star1" );
				// SendMessage calls Initialise with the text on the components of the comment
				// object; Unity logs an error if none of them has that method.
				CommentText.gameObject.SendMessage( "Initialise", CommentText.text );
				MyAudioSource.clip = AudioClip[0];
				MyAudioSource.Play();
			}
			if  ( TheRate == Rate.good  )
			{
				CommentText.text = LanguageManager.Instance.GetTextValue( "Star2" );
				CommentText.gameObject.SendMessage( "Initialise", CommentText.text );
				MyAudioSource.clip = AudioClip[1];
				MyAudioSource.Play();
			}
			if  ( TheRate == Rate.amazing  )
			{
				CommentText.text = LanguageManager.Instance.GetTextValue( "Star3" );
				CommentText.gameObject.SendMessage( "Initialise", CommentText.text );
				MyAudioSource.clip = AudioClip[2];
				MyAudioSource.Play();
			}
			if  ( TheRate == Rate.excellent  )
			{
				CommentText.text = LanguageManager.Instance.GetTextValue( "Star4" );
				CommentText.gameObject.SendMessage( "Initialise", CommentText.text );
				MyAudioSource.clip = AudioClip[3];
				MyAudioSource.Play();
			}
			if  ( TheRate == Rate.fantastic  )
			{
				CommentText.text = LanguageManager.Instance.GetTextValue( "Star5" );
				CommentText.gameObject.SendMessage( "Initialise", CommentText.text );
				MyAudioSource.clip = AudioClip[4];
				MyAudioSource.Play();
			}
			if  ( TheRate == Rate.extraordinary  )
			{
				CommentText.text = LanguageManager.Instance.GetTextValue( "Star6" );
				CommentText.gameObject.SendMessage( "Initialise", CommentText.text );
				MyAudioSource.clip = AudioClip[5];
				MyAudioSource.Play();
			}
		}
}
