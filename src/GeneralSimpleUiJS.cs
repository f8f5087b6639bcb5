/*
 * Runs a LeanTween demo on a UI button at start: if the button is assigned, several one-second
 * tweens run together, then a move, rotation, scale and reverse rotation follow at delays of 1 to
 * 4 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class GeneralSimpleUiJS : MonoBehaviour
{

	public RectTransform button;

    public GeneralSimpleUiJS ()
    {
    }

    public virtual void Start()
    {
        Debug.Log("For better examples see the 4.6_Examples folder!");
		if(button == null)
			Debug.LogError("Button not assigned! Create a new button via Hierarchy->Create->UI->Button. Then assign it to the button variable");
		else{
			// The callback gets a Vector3; only x and y go back into anchoredPosition.
			LeanTween.value( button.gameObject, button.anchoredPosition, new Vector2(200, 100), 1f).setOnUpdateVector3( delegate (Vector3 val) {
				button.anchoredPosition = new Vector2(val.x, val.y);
			});
			// Tweens a float from 1 to 0.5 and only logs it.
			LeanTween.value( this.gameObject, 1, 0.5f, 1f).setOnUpdate( delegate (float volume) {
				Debug.Log("volume:" + volume);
			});
			LeanTween.value( this.gameObject,this.gameObject.transform.position, this.gameObject.transform.position + Vector3.up, 1f).setOnUpdateVector3( delegate (Vector3 val) {
				this.gameObject.transform.position = val;
			});
			// Each frame's colour, red to green, goes to the button's Image.
			LeanTween.value(this.gameObject, Color.red, Color.green, 1f).setOnUpdateColor( delegate (Color val) {
				Image img = button.gameObject.GetComponent<Image>();
				img.color = val;
			});			
			// You can use the following method as well:
			LeanTween.move(button,new Vector3(200,-100,0),1f).setDelay(1);
			// Each step lasts 1 s, so these delays run the steps one after another, from 1 s to 5
			// s.
			LeanTween.rotateAround(button,Vector3.forward,90,1).setDelay(2);
			LeanTween.scale(button,button.localScale*2,1f).setDelay(3);
			
			// Rotating by -90 undoes the earlier 90-degree turn.
			LeanTween.rotateAround(button,Vector3.forward,-90,1).setDelay(4).setEase(LeanTweenType.easeInOutElastic);
		}

    }
}
