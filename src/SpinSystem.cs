/*
 * Runs a prize wheel. Spin spends one stored spin, marks a spin as running and tweens the wheel
 * through a random angle, and the tween's completion calls CheckResult. While the spin runs,
 * OnTriggerEnter2D records in Selection the prize of each tagged segment collider the pointer
 * touches. CheckResult pays out by Selection into JetpackXmlManager.JetpackDB, unlocks the button
 * and calls Initialise. Spining and the button's interactable flag are set together in Spin and
 * cleared together in CheckResult, so a second press cannot start while the wheel turns.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class SpinSystem : MonoBehaviour
{
    /// <summary>
    /// Rotated by LeanTween around its forward axis, and its Image alpha shows whether spins are
    /// available.
    /// </summary>
    public GameObject Wheel;
    public LeanTweenType EaseType;
    /// <summary>
    /// Used both as the number of full turns and as the tween duration in seconds.
    /// </summary>
    private float Multiplier;
    public Button SpinButton;
    public Image Lock;
    public GameObject Arrows;
    public UiAnimation UiAnimation;
    /// <summary>
    /// Gates OnTriggerEnter2D, so segment contacts only change the prize while the tween runs.
    /// </summary>
    public bool Spining;
    /// <summary>
    /// Selection is never reset between spins, so it keeps the last tag touched in an earlier spin
    /// until a new trigger fires.
    /// </summary>
    private int Selection;
    public Text SpinText;
    public Text PuText;
    public Text LivesText;
    /// <summary>
    /// Assigned to AudioSource at the start of each spin, so the per-segment clicks in
    /// OnTriggerEnter2D play this clip.
    /// </summary>
    public AudioClip Roulette;
    public AudioSource AudioSource;
    public JetpackXmlManager JetpackXmlManager;
    /// <summary>
    /// Shown only for the 50-energy prize and hidden again on the next press of Spin.
    /// </summary>
    public GameObject WinFX;

    /// <summary>
    /// Writes all three counters with their "/5" and "/7" suffixes, and is called by Spin,
    /// Initialise and the spins prize.
    /// </summary>
    public virtual void UpdateText()
    {
        SpinText.text = JetpackXmlManager.JetpackDB.Spins + "/5";
        LivesText.text = JetpackXmlManager.JetpackDB.Lives.NumberOfLives + "/7";
        PuText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
    }
    public virtual void Spin()
    {
        // Resetting the scale to 0.4 first means repeated presses with no spins pulse from the
        // same base, 0.4 to 0.44 and back, instead of growing each time.
        SpinText.gameObject.GetComponent<RectTransform>().localScale = new Vector3(0.4f, 0.4f, 0.4f);

        // A spin spends one stored spin and saves at once, before the wheel stops.
        if (JetpackXmlManager.JetpackDB.Spins > 0)
        {
            JetpackXmlManager.JetpackDB.Spins = JetpackXmlManager.JetpackDB.Spins - 1;
            JetpackXmlManager.Save();
            UpdateText();
            AudioSource.clip = Roulette;
            // The button is locked and Spining set before the tween starts, so triggers during
            // rotation are counted and no second spin can overlap.
            SpinButton.interactable = false;
            Spining = true;
            Arrows.SetActive(false);
            // Integer Range excludes the top, so Multiplier is 5, 6 or 7 full turns and also the
            // duration in seconds.
            Multiplier = UnityEngine.Random.Range(5, 8);
            // RandomExtra is 0..9 tenths of a turn, 36 degrees each; e.g. 6 turns plus 3 gives
            // 2268 degrees over 6 seconds.
            int RandomExtra = UnityEngine.Random.Range(0, 10);
            // rotateAround adds the angle to the current rotation, so each spin starts where the
            // last one stopped, and CheckResult runs only when the tween completes.
            LeanTween.rotateAround(Wheel, Vector3.forward, 360 * Multiplier + 36 * RandomExtra, Multiplier).setEase(EaseType).setOnComplete(CheckResult);
        }
        else
        {
            // With no spins left the counter pulses once and plays its sound.
            LeanTween.scale(SpinText.gameObject.GetComponent<RectTransform>(), SpinText.gameObject.GetComponent<RectTransform>().localScale * 1.1f, 0.25f).setEase(LeanTweenType.easeInElastic).setLoopPingPong(1);
            // This AudioSource sits on the counter's object, separate from the wheel's click
            // source.
            SpinText.gameObject.GetComponent<AudioSource>().Play();
        }
        // The win effect is hidden on every press, including presses with no spins.
        WinFX.SetActive(false);
    }
    /// <summary>
    /// Dims and locks the wheel at zero spins; otherwise shows it fully opaque with arrows.
    /// </summary>
    public virtual void Initialise()
    {
        // Zero spins takes the locked branch, which hides the arrows and dims the wheel to half
        // alpha.
        if (JetpackXmlManager.JetpackDB.Spins > 0)
        {
            Lock.gameObject.SetActive(false);
            Arrows.SetActive(true);
            // The Image color is copied, its alpha changed and the copy assigned back, because
            // only a whole color can be set on the component.
            Color color = Wheel.GetComponent<Image>().color;
            color.a = 1;
            Wheel.GetComponent<Image>().color = color;
        }
        else
        {
            Lock.gameObject.SetActive(true);
            Arrows.SetActive(false);
            Color color = Wheel.GetComponent<Image>().color;
            color.a = 0.5f;
            Wheel.GetComponent<Image>().color = color;
        }
        UpdateText();
    }

    /// <summary>
    /// Pays out the last segment the pointer touched during the spin; before any trigger fires,
    /// Selection stays 0.
    /// </summary>
    public virtual void CheckResult()
    {
        // Unlocking happens before the payout, so the button is usable again once CheckResult
        // returns.
        Spining = false;
        SpinButton.interactable = true;
        // Selections 0-3 and 8 add energy, 4-7 add lives capped at 7, 9 adds spins capped at 5.
        if (Selection == 0)
        {
            // Energy prizes are added without a cap, unlike lives and spins.
            JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium + 7;
            PuText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
            AddedValueFX.CallAddValueFX(PuText.transform.position);
        }
        else if (Selection == 1)
        {
            JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium + 10;
            PuText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
            AddedValueFX.CallAddValueFX(PuText.transform.position);
        }
        else if (Selection == 2)
        {
            JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium + 15;
            PuText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
            AddedValueFX.CallAddValueFX(PuText.transform.position);
        }
        else if (Selection == 3)
        {
            JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium + 20;
            PuText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
            AddedValueFX.CallAddValueFX(PuText.transform.position);
        }
        else if (Selection == 4)
        {
            // The clamp keeps lives within 0..7, so 6 lives plus 1 gives 7 and 7 lives plus 1
            // stays 7.
            JetpackXmlManager.JetpackDB.Lives.NumberOfLives = Mathf.Clamp(JetpackXmlManager.JetpackDB.Lives.NumberOfLives + 1, 0, 7);
            // Lives here are shown without the "/7" suffix until Initialise calls UpdateText.
            LivesText.text = JetpackXmlManager.JetpackDB.Lives.NumberOfLives.ToString();
            AddedValueFX.CallAddValueFX(LivesText.transform.position);
        }
        else if (Selection == 5)
        {
            JetpackXmlManager.JetpackDB.Lives.NumberOfLives = Mathf.Clamp(JetpackXmlManager.JetpackDB.Lives.NumberOfLives + 2, 0, 7);
            LivesText.text = JetpackXmlManager.JetpackDB.Lives.NumberOfLives.ToString();
            AddedValueFX.CallAddValueFX(LivesText.transform.position);
        }
        else if (Selection == 6)
        {
            JetpackXmlManager.JetpackDB.Lives.NumberOfLives = Mathf.Clamp(JetpackXmlManager.JetpackDB.Lives.NumberOfLives + 3, 0, 7);
            LivesText.text = JetpackXmlManager.JetpackDB.Lives.NumberOfLives.ToString();
            AddedValueFX.CallAddValueFX(LivesText.transform.position);
        }
        else if (Selection == 7)
        {
            // With 4 lives, adding 5 gives 9, which the clamp cuts to 7, so 2 lives of the prize
            // are lost.
            JetpackXmlManager.JetpackDB.Lives.NumberOfLives = Mathf.Clamp(JetpackXmlManager.JetpackDB.Lives.NumberOfLives + 5, 0, 7);
            LivesText.text = JetpackXmlManager.JetpackDB.Lives.NumberOfLives.ToString();
            AddedValueFX.CallAddValueFX(LivesText.transform.position);
        }
        else if (Selection == 8)
        {
            // The win effect is shown only for this top energy prize.
            WinFX.SetActive(true);
            JetpackXmlManager.JetpackDB.Energy.Plotonium = JetpackXmlManager.JetpackDB.Energy.Plotonium + 50;
            PuText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
            AddedValueFX.CallAddValueFX(PuText.transform.position);
        }
        else if (Selection == 9)
        {
            // Spins are capped at 5 here as in SpinGenerator, so 4 spins plus 2 gives 5.
            JetpackXmlManager.JetpackDB.Spins = Mathf.Clamp(JetpackXmlManager.JetpackDB.Spins + 2, 0, 5);
            UpdateText();
            AddedValueFX.CallAddValueFX(SpinText.transform.position);
        }


        // Refreshes lock state and all labels after the payout.
        Initialise();
    }

    /// <summary>
    /// Each segment the pointer passes overwrites Selection and clicks, so the wheel's final
    /// resting segment wins.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        // Collisions outside a spin are ignored, so idle contact cannot change the prize.
        if (Spining)
        {
            // Tags are checked one after another, and a collider whose tag matches none of them
            // leaves Selection unchanged and plays no click.
            if (coll.gameObject.tag == "SpinPU7")
            {
                Selection = 0; AudioSource.Play();
            }
            else
            {
                if (coll.gameObject.tag == "SpinPU10")
                {
                    Selection = 1; AudioSource.Play();
                }
                else
                {
                    if (coll.gameObject.tag == "SpinPU15")
                    {
                        Selection = 2; AudioSource.Play();
                    }
                    else
                    {
                        if (coll.gameObject.tag == "SpinPU20")
                        {
                            Selection = 3; AudioSource.Play();
                        }
                        else
                        {
                            if (coll.gameObject.tag == "SpinLife+1")
                            {
                                Selection = 4; AudioSource.Play();
                            }
                            else
                            {
                                if (coll.gameObject.tag == "SpinLife+2")
                                {
                                    Selection = 5; AudioSource.Play();
                                }
                                else
                                {
                                    if (coll.gameObject.tag == "SpinLife+3")
                                    {
                                        Selection = 6; AudioSource.Play();
                                    }
                                    else
                                    {
                                        if (coll.gameObject.tag == "SpinLife+5")
                                        {
                                            Selection = 7; AudioSource.Play();
                                        }
                                        else
                                        {
                                            if (coll.gameObject.tag == "SpinPU50")
                                            {
                                                Selection = 8; AudioSource.Play();
                                            }
                                            else
                                            {
                                                // Spin+2 is the last tag checked, and it is the only
                                                // prize that gives back spins.
                                                if (coll.gameObject.tag == "Spin+2")
                                                {
                                                    Selection = 9; AudioSource.Play();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

}
