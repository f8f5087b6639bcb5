/*
 * Draws a pooled laser as a two-point line from this object to EndPart while moving it along its
 * local up axis. Enabling extends EndPart over 0.2 seconds. TurnOff retracts it over 0.2 seconds
 * and only then leaves an effect and deactivates, either after LifeTime or when a tagged collider
 * is hit.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileLaser : MonoBehaviour
{
    public LineRenderer MyLineRenderer;

    public Transform EndPart;

    [HideInInspector]
    public float LifeTime;

    [HideInInspector]
    public float Speed;

    private Rigidbody2D RB;

    public GameObject TurnOffFX;

    public virtual void Start()
    {
        MyLineRenderer = GetComponent<LineRenderer>();
        RB = GetComponent<Rigidbody2D>();
        MyLineRenderer.sortingLayerName = "fx";
    }

    public virtual void OnEnable()
    {
        // Sets the line ends at once, before the first physics step.
        DrawLaser();
        LeanTween.moveLocal(EndPart.gameObject, new Vector3(0f, 1.5f, 0f), 0.2f);
        Invoke("TurnOff", LifeTime);
    }

    public virtual void OnDisable()
    {
        // A hit comes before LifeTime, so its pending TurnOff would cut the next use short.
        CancelInvoke("TurnOff");
    }

    public virtual void TurnOff()
    {
        // The object stays active and keeps moving during the 0.2 second retraction.
        LeanTween.moveLocal(EndPart.gameObject, new Vector3(0f, 0f, 0f), 0.2f).setOnComplete((Action)delegate
        {
            GameObject CloneFX = UnityEngine.Object.Instantiate(TurnOffFX, transform.position, transform.rotation);
            UnityEngine.Object.Destroy(CloneFX, 3f);
            gameObject.SetActive(false);
        });
    }

    public virtual void FixedUpdate()
    {
        // Redrawn each physics step so the line follows both the motion and the EndPart tween.
        DrawLaser();
        RB.MovePosition(RB.position + (Vector2)(RB.transform.up * Speed * Time.deltaTime));
    }

    public virtual void DrawLaser()
    {
        MyLineRenderer.SetPosition(0, transform.position);
        MyLineRenderer.SetPosition(1, EndPart.position);
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting")
        {
            TurnOff();
        }
        if (coll.gameObject.tag == "Nuke")
        {
            // A Nuke hit skips the retraction and deactivates at once.
            GameObject CloneFX = UnityEngine.Object.Instantiate(TurnOffFX, transform.position, transform.rotation);
            UnityEngine.Object.Destroy(CloneFX, 3f);
            gameObject.SetActive(false);
        }
    }
}
