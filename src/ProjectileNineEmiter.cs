/*
 * Fires pooled ProjectileNine shots in a loop. Rehearsal plays a charge sound whose pitch climbs
 * from 1 to 3 over ShootEvery seconds, then SendProjectile fires and calls Rehearsal again.
 * Enabling starts the loop and a secondary emitter; disabling cancels the tween, resets the sound
 * and turns that emitter off. Every frame Update draws the shot's path as a guide line.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileNineEmiter : MonoBehaviour
{
    public GameObject[] Pool;

    private int i;

    public float ShootEvery;

    public float Speed;

    public float LifeTime;

    public GameObject Projectile;

    public GameObject Target;

    private AudioSource[] MyAudioSource;

    private LineRenderer MyLineRenderer;

    public GameObject SecondaryEmitter;

    public virtual void Awake()
    {
        // Index 0 is the charge sound and index 1 the shot sound, so the object needs at least two
        // AudioSources.
        MyAudioSource = GetComponents<AudioSource>();
        MyLineRenderer = GetComponent<LineRenderer>();

        for (int Proj = 0; Proj < Pool.Length; Proj++)
        {
            Pool[Proj] = UnityEngine.Object.Instantiate(Projectile, transform.position, transform.rotation);
            Pool[Proj].GetComponent<ProjectileNine>().LifeTime = LifeTime;
            Pool[Proj].GetComponent<ProjectileNine>().Speed = Speed;
            Pool[Proj].GetComponent<ProjectileNine>().Target = Target;
        }
    }

    public virtual void OnEnable()
    {
        Rehearsal();
        SecondaryEmitter.SetActive(true);
    }

    public virtual void OnDisable()
    {
        LeanTween.cancel(gameObject);
        MyAudioSource[0].pitch = 1f;
        MyAudioSource[0].Stop();
        SecondaryEmitter.SetActive(false);
    }

    public virtual void Rehearsal()
    {
        LeanTween.cancel(gameObject);
        MyAudioSource[0].Play();
        LeanTween.value(gameObject, (float NewValue) => MyAudioSource[0].pitch = NewValue, 1f, 3f, ShootEvery).setOnComplete((Action)delegate
        {
            MyAudioSource[0].pitch = 1f;
            MyAudioSource[0].Stop();
            SendProjectile();
        });
    }

    public virtual void SendProjectile()
    {
        Pool[i].transform.position = transform.position;
        Pool[i].transform.rotation = transform.rotation;
        // Clearing Reached lets the reused shot turn again at Target's height.
        Pool[i].GetComponent<ProjectileNine>().Reached = false;
        Pool[i].SetActive(true);
        MyAudioSource[1].Play();
        i++;
        if (i >= Pool.Length)
        {
            i = 0;
        }
        Rehearsal();
    }

    public virtual void Update()
    {
        // The three points run vertically to Target's height, then across to Target, matching the
        // projectile's path.
        MyLineRenderer.SetPosition(0, transform.position);
        MyLineRenderer.SetPosition(1, new Vector3(transform.position.x, Target.transform.position.y, transform.position.z));
        MyLineRenderer.SetPosition(2, Target.transform.position);
    }
}
