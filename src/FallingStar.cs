/*
 * At night, when a MeduseTrigger collider enters, the Star flies to this object's position in 0.5
 * s and is then hidden.
 */
using System;
using UnityEngine;

[Serializable]
public class FallingStar : MonoBehaviour
{
    public GameObject Star;
    public DayNight DayNight;

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "MeduseTrigger" && DayNight.IsNight)
        {
            LeanTween.move(Star, gameObject.transform.position, 0.5f).setOnComplete(() => Star.SetActive(false));
        }
    }
}
