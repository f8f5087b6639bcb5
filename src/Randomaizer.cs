/*
 * Each time it is enabled, rolls once and either keeps the object active or deactivates it, with
 * the odds set by MyProbability.
 */
using System;
using UnityEngine;

[Serializable]
public class Randomaizer : MonoBehaviour
{
    public Probability MyProbability;

    private int n;

    private int i;

    public Randomaizer()
    {
        n = 1;
    }

    public virtual void OnEnable()
    {
        if (MyProbability == Probability.HardlyEver)
        {
            n = 7;
        }
        else if (MyProbability == Probability.Rare)
        {
            n = 5;
        }
        else if (MyProbability == Probability.SomeTimes)
        {
            n = 4;
        }
        else if (MyProbability == Probability.Often)
        {
            n = 3;
        }
        else if (MyProbability == Probability.Usually)
        {
            n = 2;
        }
        else if (MyProbability == Probability.Always)
        {
            n = 1;
        }
        // Range excludes n, so Rare (n 5) gives 1 to 4 and keeps the object one time in four,
        // while Always (n 1) returns 1 every time.
        i = UnityEngine.Random.Range(1, n);
        if (i == 1)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
