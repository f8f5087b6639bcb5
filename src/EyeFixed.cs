/*
 * A fixed turret that fires projectiles from LensPos while a collider tagged Player, Clignoting or
 * Sweeping is inside its trigger, and stops firing for AMPTime seconds when an AMP-tagged collider
 * enters. Entering starts a repeating Sendprojectile call and exiting cancels it, so firing
 * follows the target's presence. DangerDetected and IsAMP are shared by both trigger handlers and
 * the AMP wait, which lets the AMP end resume firing only if a target is still inside. The turret
 * never turns toward the target; shots leave along LensPos's rotation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class EyeFixed : MonoBehaviour
{

    public GameObject Fx_AMP;

    public GameObject Eye;

    public GameObject LensPos;

    // type of easing
    public LeanTweenType EaseType;

    // the kind of bullet we're fireing
    public GameObject Projectile;

    // Firing tempo
    public float TimeIntervalBetweenShoots = 1;

    // bullet on time
    public float LifeTime;

    public float Speed;

    // duration of the AMP
    public float AMPTime = 4;

    // if the player is detected
    public bool DangerDetected;

    private float InitialeDistance;

    // see if the ap is activited
    public bool IsAMP;

    private AudioSource ProjectileAudioSource;

    public JetpackXmlManager JetpackXmlManager;

    // Use this for initialization
    public virtual void Awake()
    {
        this.ProjectileAudioSource = this.Projectile.GetComponent<AudioSource>();
        this.DangerDetected = false;
        this.Fx_AMP.SetActive(false);
    }

    //very basic colliders at the moment
    public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
    {
        if ((coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting") || coll.gameObject.tag == "Sweeping")
        {
            this.DangerDetected = true;
            // During an AMP, firing is not started here; the AMP wait restarts it when it ends
            // because DangerDetected is already set.
            if (!IsAMP)
            {
                this.InvokeRepeating("Sendprojectile", 0.3f, TimeIntervalBetweenShoots);
            }
        }
        if (coll.gameObject.tag == "AMP")
        {
            this.IsAMP = true;
            this.Fx_AMP.SetActive(true);
            CancelInvoke("Sendprojectile");
            // Unity runs this IEnumerator trigger handler as a coroutine, so execution pauses here
            // for AMPTime seconds while other events keep arriving.
            yield return new WaitForSeconds(this.AMPTime);
            IsAMP = false;
            if (this.DangerDetected)
            {
                // A zero first delay resumes fire at once when the AMP ends, instead of the 0.3 s
                // lead used on a fresh detection.
                this.InvokeRepeating("Sendprojectile", 0, TimeIntervalBetweenShoots);
            }
            this.Fx_AMP.SetActive(false);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll)
    {
        if ((coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting") || coll.gameObject.tag == "Sweeping")
        {
            this.DangerDetected = false;
            // CancelInvoke removes every pending Sendprojectile call on this component, so firing
            // stops until the next entry or AMP end.
            this.CancelInvoke("Sendprojectile");
        }
    }

    //send/fire projetile to the player
    public virtual void Sendprojectile()
    {
        GameObject ProjectileClone;
        ProjectileClone = Instantiate(this.Projectile, this.LensPos.transform.position, this.LensPos.transform.rotation);
        // LifeTime and Speed are written before SetActive(true), so a clone of an inactive prefab
        // has them before its scripts first run.
        ProjectileClone.GetComponent<ProjectileCollision>().LifeTime = this.LifeTime;
        ProjectileClone.GetComponent<ProjectileCollision>().Speed = this.Speed;
        ProjectileClone.SetActive(true);
    }
}
