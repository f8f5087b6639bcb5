/*
 * Turns all child objects on while a collider tagged Spawner is inside this trigger, and turns
 * them off when it leaves. OnEnable takes a snapshot of the children into Elements, so children
 * added later are not toggled until the next enable.
 */
using System;
using UnityEngine;

[Serializable]
public class Enabler : MonoBehaviour
{
    public GameObject[] Elements;
    private int i;

    public virtual void OnEnable()
    {
        Elements = new GameObject[transform.childCount];

        // The loop declares its own i, which hides the field of the same name.
        for (int i = 0; i < transform.childCount; i++)
        {
            Elements[i] = transform.GetChild(i).gameObject;
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Spawner")
        {
            i = 0;
            for (; i < Elements.Length; i++)
            {
                Elements[i].SetActive(true);
            }
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Spawner")
        {
            i = 0;
            for (; i < Elements.Length; i++)
            {
                Elements[i].SetActive(false);
            }
        }
    }
}
