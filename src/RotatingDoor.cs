/*
 * Opens a door when the Player enters this trigger and closes it CloseTime seconds later. The open
 * tween turns DoorRB by -90 degrees over half a second, then plays the timer clip and schedules
 * Close. Close plays the warning clip, turns the door back 90 degrees over a second and then
 * re-enables the trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class RotatingDoor : MonoBehaviour
{
    public GameObject FX;

    public GameObject Door;

    public AudioSource DoorAudioSource;

    public Rigidbody2D DoorRB;

    private float RotValue;

    public float CloseTime;

    private float DoorInitRot;

    private AudioSource TimerAudioSource;

    public AudioClip TimerClip;

    public AudioClip AboutToEndTimerClip;

    public virtual void Start()
    {
        TimerAudioSource = GetComponent<AudioSource>();
        TimerAudioSource.volume = 1f;
        DoorInitRot = DoorRB.rotation;
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            DoorAudioSource.Play();
            GameObject CloneFX = UnityEngine.Object.Instantiate(FX, transform.position, FX.transform.rotation);
            CloneFX.GetComponent<ParticleSystem>().Play();
            LeanTween.cancel(Door);
            LeanTween.value(Door, DoorRB.rotation, DoorRB.rotation - 90f, 0.5f).setOnUpdate(delegate(float NewValue)
            {
                DoorRB.rotation = NewValue;
            }).setOnComplete((Action)delegate
            {
                TimerAudioSource.clip = TimerClip;
                TimerAudioSource.Play();
                Invoke("Close", CloseTime);
            });
            // The trigger stays off from opening until the close tween ends, so the door cannot be
            // opened again in the meantime.
            GetComponent<CircleCollider2D>().enabled = false;
        }
    }

    public virtual void Close()
    {
        TimerAudioSource.clip = AboutToEndTimerClip;
        TimerAudioSource.Play();
        LeanTween.cancel(Door);
        // Both turns start from the current rotation, so a door at 0 goes to -90 and back to 0.
        LeanTween.value(Door, DoorRB.rotation, DoorRB.rotation + 90f, 1f).setOnUpdate(delegate(float NewValue)
        {
            DoorRB.rotation = NewValue;
        }).setOnComplete(Renable);
    }

    public virtual void Renable()
    {
        GetComponent<CircleCollider2D>().enabled = true;
    }
}
