/*
 * Moves a pooled projectile straight along its local up axis while spinning a parent object. It
 * retires after LifeTime seconds or on touching a tagged collider, leaving a short-lived effect
 * and deactivating so its emitter can reuse it.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileLB : MonoBehaviour
{
    [HideInInspector]
    public float LifeTime;

    [HideInInspector]
    public float Speed;

    private Rigidbody2D RB;

    public GameObject TurnOffFX;

    public GameObject TheParent;

    public virtual void Awake()
    {
        RB = GetComponent<Rigidbody2D>();
    }

    public virtual void OnEnable()
    {
        // LifeTime is counted anew at each activation, since the pool reenables the same object.
        Invoke("TurnOff", LifeTime);
    }

    public virtual void OnDisable()
    {
        // A hit comes before LifeTime, so its pending TurnOff would cut the next use short.
        CancelInvoke("TurnOff");
    }

    public virtual void FixedUpdate()
    {
        RB.MovePosition(RB.position + (Vector2)(RB.transform.up * Speed * Time.deltaTime));
        // This is 250 degrees per second, scaled by the step time.
        TheParent.transform.Rotate(0f, 0f, 250f * Time.deltaTime);
    }

    public virtual void TurnOff()
    {
        GameObject CloneFX = UnityEngine.Object.Instantiate(TurnOffFX, transform.position, transform.rotation);
        UnityEngine.Object.Destroy(CloneFX, 3f);
        gameObject.SetActive(false);
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "Player")
        {
            TurnOff();
        }
        if (coll.gameObject.tag == "Nuke")
        {
            TurnOff();
        }
    }
}
