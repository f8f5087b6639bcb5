/*
 * Fires rings of pooled WaveProjectile objects while a Player, Clignoting or Sweeping collider is
 * inside its trigger. Entering fires a ring at once. Each ring then starts Rehearsal, whose pitch
 * tween fires the next ring after ShootEvery seconds, and leaving the trigger cancels that tween
 * and stops the sound.
 */
using System;
using UnityEngine;

[Serializable]
public class RingProjectileEmitter : MonoBehaviour
{
    private GameObject Player;

    public GameObject[] ProjectileLBPool;

    public GameObject ProjectileLB;

    private int i;

    public int Steps;

    private Quaternion RotIni;

    public float LifeTime;

    public float ShootEvery;

    public float Speed;

    private SpriteRenderer BareSpriteRenderer;

    public Color SafeColor;

    public Color DangerColor;

    private AudioSource MyAudioSource;

    public AudioClip BeepShootClip;

    public virtual void Awake()
    {
        Player = Static.Player;
        MyAudioSource = GetComponent<AudioSource>();
        transform.Rotate(new Vector3(0f, 0f, 0f));
        RotIni = transform.rotation;

        for (int Proj = 0; Proj < ProjectileLBPool.Length; Proj++)
        {
            ProjectileLBPool[Proj] = UnityEngine.Object.Instantiate(ProjectileLB, transform.position, transform.rotation);
            ProjectileLBPool[Proj].GetComponent<WaveProjectile>().LifeTime = LifeTime;
            ProjectileLBPool[Proj].GetComponent<WaveProjectile>().Speed = Speed;
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "Sweeping")
        {
            Shoot();
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "Sweeping")
        {
            LeanTween.cancel(gameObject);
            MyAudioSource.Stop();
        }
    }

    public virtual void Rehearsal()
    {
        MyAudioSource.Play();
        LeanTween.value(gameObject, (float NewValue) => MyAudioSource.pitch = NewValue, 1f, 3f, ShootEvery).setOnComplete((Action)delegate
        {
            Shoot();
        });
    }

    public virtual void Shoot()
    {
        MyAudioSource.PlayOneShot(BeepShootClip);
        // Each projectile takes the current rotation, then the emitter turns 360/Steps degrees;
        // Steps 8 spaces them 45 degrees apart and brings the emitter back to its start angle
        // after the loop.
        for (int j = 0; j < Steps; j++)
        {
            ProjectileLBPool[i].transform.position = transform.position;
            ProjectileLBPool[i].transform.rotation = transform.rotation;
            transform.rotation *= Quaternion.Euler(0f, 0f, 360f / Steps);
            ProjectileLBPool[i].SetActive(true);
            i++;
            // The index runs on across rings, so a pool shorter than Steps wraps inside one ring
            // and moves an already-fired slot.
            if (i >= ProjectileLBPool.Length)
            {
                i = 0;
            }
        }
        // Range with ints gives a whole-degree offset from 0 to 359, so successive rings are not
        // aligned.
        transform.Rotate(new Vector3(0f, 0f, UnityEngine.Random.Range(0, 360)));
        Rehearsal();
    }
}
