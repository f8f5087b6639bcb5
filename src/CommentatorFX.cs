/*
 * Plays a glow burst each time the object is enabled. Three parts scale over half a second, then
 * the horizontal glow's completion fades all three to transparent. That fade's own completion
 * destroys the whole object.
 */
using UnityEngine;
[System.Serializable]
public class CommentatorFX : MonoBehaviour
{
		public LeanTweenType EaseType;
		public GameObject GlowV;
		public GameObject GlowH;
		public GameObject Glow;
		
	public virtual     void OnEnable()
	{
		LeanTween.scaleX( GlowH, 4, 0.5f ).setEase( EaseType ).setOnComplete( Fade );
		LeanTween.scaleY( GlowV, 1, 0.5f ).setEase( EaseType );
		LeanTween.scale( Glow, new Vector3( 0.20f, 0.20f, 0.20f ), 0.5f ).setEase( EaseType );
	}

	public virtual     void Fade()
	{
		LeanTween.alpha( GlowH, 0, 0.5f ).setEase( EaseType ).setOnComplete( Destroy );
		LeanTween.alpha( GlowV, 0, 0.5f ).setEase( EaseType );
		LeanTween.alpha( Glow, 0, 0.5f ).setEase( EaseType );
	}

	public virtual     void Destroy()
	{
		Object.Destroy( gameObject );
	}
}
