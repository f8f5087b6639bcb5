/*
 * Once Begin is called, rolls for rain every half of DayNightScript.OneDayTime. On success it
 * plays the particle effect and fades the rain sound in over five seconds; when the roll fails, it
 * fades the sound out and then stops both.
 */
using System;
using UnityEngine;

[Serializable]
public class Rain : MonoBehaviour
{
    public DayNight DayNightScript;

    public ParticleSystem Rain_Fx;

    public int Probability;

    public bool Raining;

    public AudioSource RainAudioSource;

    public Rain()
    {
        Probability = 5;
    }

    public virtual void Begin()
    {
        RainAudioSource.volume = 0f;
        // The first roll happens immediately.
        InvokeRepeating("RainAndSnow", 0f, DayNightScript.OneDayTime / 2f);
    }

    public virtual void RainAndSnow()
    {
        // Range with ints excludes its maximum, so Probability 5 gives 1 to 4 and a one in four
        // chance of rain.
        int Dice = UnityEngine.Random.Range(1, Probability);
        if (Dice == 1)
        {
            Raining = true;
            Rain_Fx.Play();
            // Only a dry spell fades in: rain that goes on keeps its sound.
            if (!(RainAudioSource.volume > 0f))
            {
                RainAudioSource.Play();
                LeanTween.value(Rain_Fx.gameObject, 0f, 1f, 5f).setOnUpdate(delegate(float NewValue)
                {
                    UpdateVolume(NewValue);
                });
            }
        }
        else
        {
            Raining = false;
            // The fade out starts only from full volume; while a fade is still in progress,
            // neither branch starts a new one.
            if (!(RainAudioSource.volume < 1f))
            {
                LeanTween.value(Rain_Fx.gameObject, 1f, 0f, 5f).setOnUpdate(delegate(float NewValue)
                {
                    UpdateVolume(NewValue);
                }).setOnComplete((Action)delegate
                {
                    Disable();
                });
            }
        }
    }

    public virtual void UpdateVolume(float NewValue)
    {
        RainAudioSource.volume = NewValue;
    }

    public virtual void Disable()
    {
        Rain_Fx.Stop();
        RainAudioSource.Stop();
    }
}
