/*
 * Tutorial checkpoint touched by the player. If it is the next stage expected by TutoManager, it
 * locks itself, spawns a touch effect and becomes the respawn point. It then triggers a rated
 * comment, adds energy, advances the stage and swaps its two child effects one second apart. An
 * unlocked key touched out of order calls Death.Resume instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Key : MonoBehaviour
{
    public GameObject FX1;
    public GameObject FX2;
    public GameObject TouchFX;
    public int Stage;
    public int NextTargetTime;
    public TutoManager TutoManager;
    public Death Death;
    public ControlSystem ControlSystem;
    public int TheRate;
    public Commentater Commentater;
    public JetpackXmlManager JetpackXmlManager;
    public bool Locked;
    
    public virtual void Start()
    {
        // Assumes at least two children in this order and overwrites any values set in the
        // inspector.
        FX1 = gameObject.transform.GetChild(0).gameObject;
        FX2 = gameObject.transform.GetChild(1).gameObject;
    }

    public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Stage is this key's order, so when TutoManager.Stage is 2, only the key with Stage 3
            // accepts.
            if (this.TutoManager.Stage == (Stage - 1) && !Locked)
            {
                // Once locked, later touches neither repeat the rewards nor call Resume.
                Locked = true;
                var CloneFX = Object.Instantiate(TouchFX, transform.position, TouchFX.transform.rotation);
                CloneFX.GetComponent<ParticleSystem>().Play();
                this.ControlSystem.RespawnPoint = gameObject.transform;
                // The inspector int is cast directly to the Rate enum.
                this.Commentater.TheRate = (Rate) TheRate;
                this.Commentater.Recompence();
                // Each checkpoint grants 15 energy units through EUStat.
                Static.EUStat.AddTrigered(15);
                this.TutoManager.Stage = Stage;
                FX1.SetActive(false);
                yield return new WaitForSeconds(1);
                FX2.GetComponent<ParticleSystem>().Play();
            }
            else if (!Locked)
            {
                this.Death.Resume();
            }
        }
    }
}
