/*
 * Fires pooled lasers in a loop driven by a charge-up. Each cycle shrinks the Bare bar, shifts its
 * colour from SafeColor to DangerColor and raises the sound's pitch over ShootEvery seconds, then
 * shoots. SendLaser calls Rehearsal again, so the loop runs from one tween completion to the next
 * until OnDisable cancels the tweens. Every frame Update turns Artilary toward Player.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileLaserEmitter : MonoBehaviour
{
    public GameObject[] Pool;

    private int i;

    public float ShootEvery;

    public float AimEvery;

    public float Speed;

    public float LifeTime;

    public bool Active;

    public GameObject Laser;

    public GameObject Player;

    public GameObject Artilary;

    public GameObject Bare;

    private SpriteRenderer BareSpriteRenderer;

    public Color SafeColor;

    public Color DangerColor;

    private AudioSource MyAudioSource;

    public AudioClip BeepShootClip;

    public virtual void Awake()
    {
        BareSpriteRenderer = Bare.GetComponent<SpriteRenderer>();
        MyAudioSource = GetComponent<AudioSource>();

        for (int Proj = 0; Proj < Pool.Length; Proj++)
        {
            Pool[Proj] = UnityEngine.Object.Instantiate(Laser, transform.position, transform.rotation);
            Pool[Proj].GetComponent<ProjectileLaser>().LifeTime = LifeTime;
            Pool[Proj].GetComponent<ProjectileLaser>().Speed = Speed;
        }
    }

    public virtual void OnEnable()
    {
        MyAudioSource.Play();
        Vector3 localScale = Bare.transform.localScale;
        localScale.x = 1.3f;
        Bare.transform.localScale = localScale;
        Rehearsal();
    }

    public virtual void Rehearsal()
    {
        // Cancelling first keeps a restarted cycle from running beside an old one, whose
        // completion would fire a second laser.
        LeanTween.cancel(Bare);
        Vector3 localScale = Bare.transform.localScale;
        localScale.x = 1.3f;
        Bare.transform.localScale = localScale;
        // The bar's x scale falls from 1.3 to 0 over the same ShootEvery as the colour tween, so
        // the bar empties as the shot fires.
        LeanTween.scaleX(Bare, 0f, ShootEvery);
        LeanTween.value(Bare, SafeColor, DangerColor, ShootEvery).setOnUpdate((Color NewValue, object Bare) => BareSpriteRenderer.color = NewValue).setOnComplete((Action)delegate
        {
            SendLaser();
        });
        // This pitch tween is attached to the emitter, not Bare; OnDisable cancels both.
        LeanTween.value(gameObject, (float NewValue) => MyAudioSource.pitch = NewValue, 1f, 3f, ShootEvery).setOnComplete((Action)delegate
        {
            MyAudioSource.PlayOneShot(BeepShootClip);
        });
    }

    public virtual void OnDisable()
    {
        LeanTween.cancel(Bare);
        LeanTween.cancel(gameObject);
    }

    public virtual void SendLaser()
    {
        // The laser takes this object's position and rotation, not Artilary's.
        Pool[i].transform.position = transform.position;
        Pool[i].transform.rotation = transform.rotation;
        Pool[i].SetActive(true);
        i++;
        Artilary.GetComponent<AudioSource>().Play();
        // The index wraps to reuse the oldest laser; with a pool of 3 the order is 0, 1, 2, 0.
        if (i >= Pool.Length)
        {
            i = 0;
        }
        Rehearsal();
    }

    public virtual void Update()
    {
        Vector3 difference = Player.transform.position - Artilary.transform.position;
        // -90 turns the sprite's up axis toward the player.
        // A target straight to the right gives 0 - 90 = -90 degrees.
        float angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg - 90f;
        Artilary.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
    }
}
