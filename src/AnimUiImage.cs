/*
 * Cycles the Image's override sprite through Sprites every 0.3 seconds while enabled, wrapping
 * back to the first.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AnimUiImage : MonoBehaviour
{
	public Sprite[] Sprites;
	private int i;

	// Use this for initialization
	public virtual void OnEnable()
	{
		InvokeRepeating("Animate",0,0.3f);
	}
	
	public virtual void OnDisable()
	{
		CancelInvoke("Animate");
	}

	public virtual void Animate()
	{
		GetComponent<Image>().overrideSprite = Sprites[i];
		// i is kept across disables, so re-enabling resumes where it stopped.
		i++;
		if(i >= Sprites.Length)
		i = 0;
	}
}
