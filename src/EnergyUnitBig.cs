/*
 * Turns a large energy pickup into effects when it is touched. On contact with any of four tags,
 * it spawns GenericFX and SecondEUBigFX at its position. It asks the GenericFX copy to run
 * TriggerThis and spins that copy a full turn over 3 s, then destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class EnergyUnitBig : MonoBehaviour
{
    public Transform Player;
    public GameObject MagnetCollision;
    public LeanTweenType EaseType;
    public GameObject GenericFX;
    public GameObject SecondEUBigFX;
    public bool GoToTarget;
    public int Speed;

    public EnergyUnitBig()
    {
        Speed = 7;
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "MHS" || coll.gameObject.tag == "Sweeping")
        {
            GameObject GenericFXClone;
            GameObject SpawnedEU;
            GenericFXClone = Instantiate(GenericFX, transform.position, GenericFX.transform.rotation);
            SpawnedEU = Instantiate(SecondEUBigFX, transform.position, SecondEUBigFX.transform.rotation);
            
            // BroadcastMessage reaches TriggerThis on the clone and on each of its children.
            GenericFXClone.BroadcastMessage("TriggerThis");
            LeanTween.rotateAround(GenericFXClone, Vector3.forward, 360, 3);
            // The FX copy lasts 20 s and the second copy 3 s; the pickup itself is removed at
            // once.
            Destroy(GenericFXClone, 20);
            
            Destroy(SpawnedEU, 3);
            Destroy(transform.gameObject);
        }
    }
}
