/*
 * Plays the ambient source at random moments, checked four times per DayNight day.
 */
using UnityEngine;





/// <summary>
/// 
/// This script drives ambiant sound
/// 
/// 						 </summary>
[System.Serializable]
public class Ambiant_Sound : MonoBehaviour
{
        public DayNight DayNightScript;
        public AudioSource MyAmbiantSoundSource;
        public int Probability;

	    // Use this for initialization
	    public virtual void Start()
        {
                        InvokeRepeating("AmbiantSound", 0, DayNightScript.OneDayTime / 4);
        }

        public Ambiant_Sound()
        {
            Probability = 5;
        }





        public virtual void AmbiantSound()
        {
                                // Integer Range excludes the upper bound, so with Probability 5
                                // the roll is 1 to 4 and a sound starts one time in four, and only
                                // if nothing is already playing.
                                int SoundProbability = Random.Range(1, Probability);

                                if (SoundProbability == 1 && !MyAmbiantSoundSource.isPlaying)
                                        MyAmbiantSoundSource.Play();
        }

}
