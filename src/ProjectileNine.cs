/*
 * Moves a pooled projectile along its local down axis until it reaches Target's height. It then
 * turns sideways toward Target and starts its LifeTime countdown, retiring with an effect when the
 * countdown ends or when it hits a tagged collider.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileNine : MonoBehaviour
{
    private Rigidbody2D RB;

    [HideInInspector]
    public float Speed;

    [HideInInspector]
    public float LifeTime;

    [HideInInspector]
    public GameObject Target;

    [HideInInspector]
    public bool Reached;

    public GameObject TurnOffFX;

    public virtual void Start()
    {
        RB = GetComponent<Rigidbody2D>();
    }

    public virtual void FixedUpdate()
    {
        RB.MovePosition(RB.position + (Vector2)(RB.transform.up * -Speed * Time.deltaTime));
        // Reached makes the turn happen once per launch; the emitter clears it before each reuse.
        if (!(RB.position.y > Target.transform.position.y) && !Reached)
        {
            Reached = true;
            Invoke("TurnOff", LifeTime);
            // A Target at or left of the projectile gives -90, which points local down to the
            // left; a Target to the right gives 90, which points it right, so the projectile heads
            // toward Target.
            if (!(Target.transform.position.x > RB.position.x))
            {
                RB.MoveRotation(-90f);
            }
            else
            {
                RB.MoveRotation(90f);
            }
        }
    }

    public virtual void TurnOff()
    {
        // A hit comes before LifeTime, so its pending TurnOff would cut the next use short.
        CancelInvoke("TurnOff");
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
        if (coll.gameObject.tag == "Nuke" || coll.gameObject.tag == "Rock" || coll.gameObject.tag == "Metal" || coll.gameObject.tag == "Tree")
        {
            TurnOff();
        }
    }
}
