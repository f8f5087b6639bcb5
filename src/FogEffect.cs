/*
 * Randomly rolls fog in and out during the day cycle by tweening FogMat's alpha. Start clears the
 * fog. Begin clears it too, then calls Fog at once and every half day after that. Each roll either
 * tints the fog to GlobeMat's colour and fades it up to alpha 1, or fades it down to 0, each over
 * 10 s.
 */
using System;
using UnityEngine;

[Serializable]
public class FogEffect : MonoBehaviour
{
    public Material FogMat;
    public Material GlobeMat;

    public DayNight DayNight;
    public bool Foging;
    public int F;
    public int Probability;

    public FogEffect()
    {
        Probability = 5;
    }

    public virtual void Start()
    {
        Color tempColor = FogMat.color;
        tempColor.a = 0;
        FogMat.color = tempColor;
    }

    public virtual void Begin()
    {
        Color tempColor = FogMat.color;
        tempColor.a = 0;
        FogMat.color = tempColor;
        InvokeRepeating("Fog", 0, DayNight.OneDayTime / 2);
    }
    
    public virtual void Fog()
    {
        // Random.Range with ints excludes the upper bound, so with Probability 5, F is 1 to 4 and
        // fog comes in on one roll in four.
        F = UnityEngine.Random.Range(1, Probability);

        if (F == 1)
        {
            Foging = true;
            Color tempColor = FogMat.color;
            tempColor.r = GlobeMat.color.r;
            tempColor.g = GlobeMat.color.g;
            tempColor.b = GlobeMat.color.b;
            FogMat.color = tempColor;

            if (FogMat.color.a >= 0)
            {
                // The tween starts from the current alpha, so fog that is partly faded continues
                // from its present level.
                LeanTween.value(gameObject, FogMat.color.a, 1, 10).setOnUpdate((float NewAlpha) => { UpdateAlpha(NewAlpha); });
            }
        }
        else
        {
            Foging = false;

            if (FogMat.color.a <= 1)
            {
                LeanTween.value(gameObject, FogMat.color.a, 0, 10).setOnUpdate((float NewAlpha) => { UpdateAlpha(NewAlpha); });
            }
        }
    }

    public virtual void UpdateAlpha(float NewAlpha)
    {
        Color tempColor = FogMat.color;
        tempColor.a = NewAlpha;
        FogMat.color = tempColor;
    }
}
