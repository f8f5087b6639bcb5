/*
 * Creates a storm effect. Awake gathers all objects tagged Lightening and hides them. Begin
 * rerolls Thundering every half day and, while it is set, flashes lightning at a random fixed
 * interval.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ThunderSystem : MonoBehaviour {

    public DayNight DayNightScript;

    public ControlSystem ControlSystem;
    public bool Thundering = false;
    public GameObject[] Mylightenings;
    public AudioSource LighteningAudioSource;

    public int Probability = 5;

    public void Awake (){
        Mylightenings = GameObject.FindGameObjectsWithTag("Lightening");
        foreach (var L in Mylightenings)
        {
            L.SetActive(false);
        }
    }

    public void Begin (){
        InvokeRepeating("Thunder", 0, DayNightScript.OneDayTime / 2);

        // Integer Range excludes its maximum, so the interval is 15 to 24 seconds, chosen once and
        // then reused.
        var RandTime = Random.Range(15, 25);
        InvokeRepeating("Lightening", RandTime, RandTime);
    }

    public void Lightening (){
        if (Thundering)
        {
            if (ControlSystem.IsGameOn)
                Camera.main.SendMessage("ShakeTwist", 1);
            foreach (var V in Mylightenings)
            {
                // Only bolts strictly within 20 units of the camera's height appear: with the
                // camera at y 100, a bolt at 115 shows and one at 120 stays hidden.
                if (V.transform.position.y >= Camera.main.transform.position.y + 20) { }

                else if (V.transform.position.y <= Camera.main.transform.position.y - 20) { }

                else
                    V.SetActive(true);
            }
            StartCoroutine(HoldLightening());
            LighteningAudioSource.Play();
        }
    }

    public IEnumerator HoldLightening (){
        // All bolts are hidden after 1.1 seconds, including any left shown by an earlier flash.
        yield return new WaitForSeconds(1.1f);
        foreach (var L in Mylightenings)
        {
            L.SetActive(false);
        }
    }

    public void Thunder (){
        // The maximum is excluded, so with Probability 5 the roll is 1 to 4, giving a one in four
        // chance of thunder per roll.
        var V = Random.Range(1, Probability);
        if (V == 1)
            Thundering = true;
        else
            Thundering = false;
    }

}
