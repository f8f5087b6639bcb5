/*
 * Pooled plant effect that, each time it is enabled, becomes opaque, fades out over 2 seconds,
 * drifts along its up axis at MoveSpeed while swaying sideways, and then deactivates so Pool can
 * reuse it.
 */
using System;
using UnityEngine;

[Serializable]
public class PlantsTriggerFX : MonoBehaviour
{
	private Vector3 axis;
	private Vector3 pos;
	private SpriteRenderer MySprireRenderer;
	public float Frequency;
	public float Magnetude;
	public float MoveSpeed;
	public virtual void Awake()
	{
		MySprireRenderer = GetComponent<SpriteRenderer>();
		axis = transform.right;
	}

	public virtual void OnEnable()
	{
		MoveFade();
	}

	public virtual void OnDisable()
	{
		LeanTween.cancel(gameObject);
	}

	public virtual void MoveFade()
	{
		pos = transform.position;
		Color spriteColor = MySprireRenderer.color;
		spriteColor.a = 1;
		MySprireRenderer.color = spriteColor;
		LeanTween.alpha(gameObject,0,2);
		// The sway amplitude ramps from 0 to Magnetude over the same 2 seconds as the fade; the
		// end callback deactivates the object.
		LeanTween.value(gameObject,0,Magnetude,2).setOnUpdate(UpdateMagnetude).setOnComplete(Destroy);
	}

	public virtual void Destroy()
	{
		gameObject.SetActive(false);
	}

	public virtual void UpdateMagnetude(float NewMagnetude)
	{
		pos += transform.up * Time.deltaTime * MoveSpeed;
		transform.position = (pos + (axis * Mathf.Sin(Time.time * Frequency) * NewMagnetude));
	}
}
