/*
 * Shows short notifications, each a text plus an icon, in a fixed pool of text slots.
 * CheckAvailability gives a message to the first slot that is inactive and not tweening. Use fills
 * that slot, fades it in and back out, and deactivates it when done, which frees the slot. When
 * every slot is busy, the message is stored and retried two seconds later through PutOnHold. A
 * newer blocked message replaces the stored one, so only the latest waits.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[System.Serializable]
public class InfoBox : MonoBehaviour {

	public ControlSystem ControlSystem;
	public string StoredInfo;
	public Sprite StoredImage;
	public bool Available=true;
	public GameObject []hi;
	public float InfoTime=2;

	private RectTransform MessagefromPool;

	[HideInInspector]
	public TMP_Text[] InfoBoxText;

	[HideInInspector]
	public RectTransform[] InfoBoxRect;

	[HideInInspector]
	public RectTransform[] InfoBoxImageRect;

	/// <summary>
	/// Fills the component arrays from hi by index, so hi needs at least as many entries as
	/// InfoBoxText, and hides every slot.
	/// </summary>
	public  void Start () {
		for(int i=0;i<InfoBoxText.Length;i++){
			InfoBoxText[i]=hi[i].GetComponent<TMP_Text>();
			InfoBoxRect[i]=hi[i].GetComponent<RectTransform>();
			hi[i].SetActive(false);
		}
		Available=true;
	}

	public  void CheckAvailability ( string InfoToPass ,   Sprite ImageToPass ) {
		// Null messages, and messages that arrive while the player is hit, are dropped rather than
		// stored.
		if(InfoToPass!=null  && this.ControlSystem.IsHitted==false){
			foreach(TMP_Text T in InfoBoxText){
				if(!LeanTween.isTweening(T.gameObject) && !T.gameObject.activeSelf){
					T.gameObject.SetActive(true);
					Use(T,InfoToPass,ImageToPass);
					Available=true;
					break;
				}
				else{
					Available=false;
				}
			}
			if(!Available){
				StoredInfo=InfoToPass;
				StoredImage=ImageToPass;
				// Cancelling first keeps a single pending retry, and each new blocked call pushes
				// that retry back another two seconds.
				CancelInvoke("PutOnHold");
				Invoke("PutOnHold",2);
			}
		}
	}

	public  void PutOnHold () {
		CheckAvailability(StoredInfo,StoredImage);
	}

	public  void Use ( TMP_Text  InfoText ,  string InfoToPass ,   Sprite   ImageToPass ) {
		InfoText.text=InfoToPass;
		InfoText.gameObject.SendMessage("Initialise",InfoText.text);

		Transform ImageOfInfoToChange = InfoText.transform.GetChild(0);
		ImageOfInfoToChange.GetComponent<Image>().sprite=ImageToPass;

		// Text alpha rises from 0 to 1 over InfoTime and ping-pongs back; completion of the image
		// tween hides the slot and frees it.
		LeanTween.value (InfoText.gameObject, 0, 1, InfoTime).setOnUpdate((float NewValue) => {
			var c =InfoText.color;
			c.a=NewValue;
			InfoText.color=c;

		}).setLoopPingPong(1);
		LeanTween.alpha (ImageOfInfoToChange.GetComponent<RectTransform>(), 1, InfoTime).setLoopPingPong(1).setOnComplete(() => {
			InfoText.gameObject.SetActive(false);
		});
		
	}


}
