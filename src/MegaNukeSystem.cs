/*
 * Launches a nuke sprite upward and reports collected power-ups. Nuke shows the sprite, shakes the
 * camera, and moves it up by MegaNukeDistance while fading it over one second. Initialise then
 * restores its local height and opacity, hides it, posts a message built from PUCollected, and
 * resets the count.
 */
using UnityEngine;

[System.Serializable]
public class MegaNukeSystem : MonoBehaviour {
	
	public InfoBox InfoBox;
	public Sprite ImageToSend;


	public GameObject MegaNuke;
	public float InitialeYPosition;
	public float MegaNukeDistance=30;
	
	public int PUCollected=0;
	public GameObject MyCamera;

	public JetpackXmlManager JetpackXmlManager;

	
	public void OnEnable  () {
		// Stored here so that Initialise can return the sprite to this height after every launch.
		InitialeYPosition=MegaNuke.transform.localPosition.y;
		MegaNuke.SetActive(false);
	}
	
	public void  Nuke  () {
		MegaNuke.SetActive(true);
		Camera.main.SendMessage("ShakeTwist",0);
		LeanTween.moveY(MegaNuke,MegaNuke.transform.position.y+MegaNukeDistance,1).setOnComplete(Initialise);
		LeanTween.alpha(MegaNuke,0,1);

	}
	
	public void  Initialise  (){

		Vector3 NukePosition = MegaNuke.transform.localPosition;
		NukePosition.y=InitialeYPosition;
		MegaNuke.transform.localPosition=NukePosition;
		Color NukeColor = MegaNuke.GetComponent<SpriteRenderer>().color;
		NukeColor.a = 1;
		MegaNuke.GetComponent<SpriteRenderer>().color = NukeColor;
		MegaNuke.SetActive(false);
		// A count of zero gets its own message; otherwise a count of 3 reads "+3" followed by the
		// localized text.
		if(PUCollected==0){
			InfoBox.CheckAvailability(SmartLocalization.LanguageManager.Instance.GetTextValue("NoPuCollected"),ImageToSend);
		}
		else{InfoBox.CheckAvailability("+"+PUCollected+SmartLocalization.LanguageManager.Instance.GetTextValue("PuCollected"),ImageToSend);}

		PUCollected=0;
	}
}
