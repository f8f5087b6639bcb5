/*
 * On Awake, shows one randomly chosen background from the array and hides every other one.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class BackgroundManager : MonoBehaviour
{
    public GameObject[] Backgrounds;
    public int i;
    
    public virtual void Awake()
    {
        // The int overload of Range excludes its maximum, so with 3 backgrounds i is 0, 1 or 2.
        i = UnityEngine.Random.Range(0, Backgrounds.Length);

        for (var a = 0; a < Backgrounds.Length; a++)
        {
            if (a == i)
            {
                Backgrounds[a].SetActive(true);
            }
            else
            {
                Backgrounds[a].SetActive(false);
            }
        }
    }
}
