/*
 * Plays the clips in Sounds in turn, one per call, on the first AudioSource of the given object
 * and also starts its second source. Each call restarts a 2.5 s timer, and Initialise resets the
 * sequence if no call comes.
 */
using System;
using UnityEngine;

[Serializable]
public class EUSoundManager : MonoBehaviour
{
    public AudioClip[] Sounds;
    public AudioClip SelectedSound;
    public int i;

    public AudioSource [] EUSmallFXAudioSource;
    
    public virtual void SoundToPlay(GameObject EU)
    {
        EUSmallFXAudioSource = EU.GetComponents<AudioSource>();
        
        CancelInvoke("Initialise");

        // The index wraps to the first clip once it passes the last.
        if (i >= Sounds.Length)
        {
            i = 0;
        }

        SelectedSound = Sounds[i];
        i++;
        // EU needs at least two AudioSource components.
        EUSmallFXAudioSource[0].clip = SelectedSound;
        EUSmallFXAudioSource[0].Play();
        EUSmallFXAudioSource[1].Play();
        
        Invoke("Initialise", 2.5f);
    }

    public virtual void Initialise()
    {
        i = 0;
    }
}
