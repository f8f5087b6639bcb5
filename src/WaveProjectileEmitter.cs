/*
 * Fires fans of pooled projectiles on a repeating countdown. Awake turns the emitter so the fan is
 * centred, then fills the pool with projectiles that get this emitter's speed and lifetime. Each
 * Rehearsal shrinks the bar and shifts its color from SafeColor to DangerColor over ShootEvery
 * seconds while the pitch rises. When the color tween ends, Shoot places MaxSteps projectiles Rot
 * degrees apart and starts the next Rehearsal.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class WaveProjectileEmitter : MonoBehaviour {

	private GameObject Player;
	public GameObject[] ProjectileLBPool;
	public GameObject ProjectileLB;
	private int Step;
	private int i;
	public int MaxSteps;
	public int Rot = 15;
	private Quaternion RotIni;
	public float LifeTime;
	public float ShootEvery;
	public float Speed;
	public GameObject Bare;
	private SpriteRenderer BareSpriteRenderer;
	public Color SafeColor;
	public Color DangerColor;
	private AudioSource MyAudioSource;
	public AudioClip BeepShootClip;
	
	public virtual void Awake()
	{
		Player = Static.Player;
		MyAudioSource = GetComponent< AudioSource >();
		BareSpriteRenderer = Bare.GetComponent< SpriteRenderer >();
		Vector3 localScale = Bare.transform.localScale;
		localScale.x = 1.3f;
		Bare.transform.localScale = localScale;
		// With MaxSteps 6 and Rot 15 this adds 90 + (90 - 45) = 135 degrees. The division is
		// integer, so 5 steps give 90 - 37 = 53, for 143 degrees.
		transform.Rotate(new Vector3(0, 0, 90 + (90 - MaxSteps * Rot / 2)));
		RotIni = transform.rotation;
		for (int Proj = 0; Proj < ProjectileLBPool.Length; Proj++) {
			ProjectileLBPool[Proj] = UnityEngine.Object.Instantiate(ProjectileLB, transform.position, transform.rotation);
			ProjectileLBPool[Proj].GetComponent< WaveProjectile >().LifeTime = LifeTime;
			ProjectileLBPool[Proj].GetComponent< WaveProjectile >().Speed = Speed;
		}
	}
	
	public virtual void OnEnable()
	{
		MyAudioSource.Play();
		Rehearsal();
	}
	
	public virtual void OnDisable()
	{
		LeanTween.cancel(Bare);
		LeanTween.cancel(gameObject);
	}
	
	public virtual void Rehearsal()
	{
		Vector3 localScale = Bare.transform.localScale;
		localScale.x = 1.3f;
		Bare.transform.localScale = localScale;
		LeanTween.scaleX(Bare, 0, ShootEvery);
		LeanTween.value(Bare, SafeColor, DangerColor, ShootEvery).setOnUpdate((Color NewValue, object Bare) =>  BareSpriteRenderer.color = NewValue).setOnComplete(() =>  Shoot());
		LeanTween.value(gameObject, 1, 3, ShootEvery).setOnUpdate((float NewValue) =>  MyAudioSource.pitch = NewValue).setOnComplete(() =>  MyAudioSource.PlayOneShot(BeepShootClip));
	}
	
	public virtual void Shoot()
	{
		// The pool index i carries over between volleys and wraps to 0, so the pool is used in
		// round-robin order.
		for (int Step = 0; Step < MaxSteps; Step++) {
			ProjectileLBPool[i].transform.position = transform.position;
			ProjectileLBPool[i].transform.rotation = transform.rotation;
			transform.rotation = (transform.rotation*Quaternion.Euler(0, 0, Rot));
			ProjectileLBPool[i].SetActive(true);
			i++;
			if (i >= ProjectileLBPool.Length) i = 0;
		}
		// Restoring RotIni undoes the Rot turns made in the loop, so the next volley starts from
		// the same angle.
		transform.rotation = RotIni;
		Rehearsal();
	}
}
