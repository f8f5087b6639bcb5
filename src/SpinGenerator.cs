/*
 * Refills free spins on a timer while its panel is active. OnEnable shows the count, starts a
 * once-a-second Check when a cycle start time is stored, and pulses the button colour while spins
 * remain; OnDisable stops both. When SpinsInitialeTime plus OnCycleTime has passed, Check calls
 * Collect, which adds spins, resets the ad-spin allowance, restarts the cycle from now and saves.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
[Serializable]
public class SpinGenerator : MonoBehaviour
{
    public TMP_Text SpinsText;
    public TMP_Text VideoAdsSpinsText;
    public TMP_Text RemainingTimeText;
    private string RemainingTime;
    public int OnCycleTime;
    public Image FillAmount;
    public GameObject Container;
    public PushNotification PushNotification;
    public JetpackXmlManager JetpackXmlManager;
    public int MaxVideoAdsSpins;
    public int SpinAddValue;
    public Color InitColor;
    public Color TweenColor;

    public virtual void OnEnable()
    {
        SpinsText.text = JetpackXmlManager.JetpackDB.Spins + "/5";

        // With no stored start time, this enable only records now and does not start Check; the
        // countdown runs from a later enable.
        if (JetpackXmlManager.JetpackDB.Dates.SpinsInitialeTime != DateTime.MinValue) InvokeRepeating("Check", 0, 1);
        else JetpackXmlManager.JetpackDB.Dates.SpinsInitialeTime = DateTime.Now;
        if (JetpackXmlManager.JetpackDB.Spins > 0) LeanTween.value(Container, UpdateSpinButColor, InitColor, TweenColor, 0.5f).setLoopPingPong();
        else
        {
            LeanTween.cancel(Container);
            Container.GetComponent<Image>().color = InitColor;
        }
    }
    public virtual void OnDisable() { CancelInvoke("Check"); LeanTween.cancel(Container); }


    public virtual void UpdateSpinButColor(Color NewValue) => Container.GetComponent<Image>().color = NewValue;


    public virtual void Check()
    {
        // Time left in the current cycle; it turns negative once the deadline has passed.
        TimeSpan TimeDif = JetpackXmlManager.JetpackDB.Dates.SpinsInitialeTime.AddSeconds(OnCycleTime).Subtract(DateTime.Now);
        if (TimeDif.TotalSeconds <= 0)
        {
            RemainingTime = "00:00:00";
            RemainingTimeText.text = RemainingTime;
            // Once time is up the value is 1 or more. For comparison, a 3600 second cycle with 900
            // seconds left gives 1 - 0.25 = 0.75.
            FillAmount.fillAmount = (float)(1 - TimeDif.TotalSeconds / OnCycleTime);
            Collect();
        }
        else
        {
            SpinsText.text = JetpackXmlManager.JetpackDB.Spins + "/5";
            RemainingTime = string.Format("{0:D2}:{1:D2}:{2:D2}", TimeDif.Hours, TimeDif.Minutes, TimeDif.Seconds);
            RemainingTimeText.text = RemainingTime;
            FillAmount.fillAmount = (float)(1 - TimeDif.TotalSeconds / OnCycleTime);
        }
    }

    public virtual void Collect()
    {
        // Spins are capped at 5: with 4 spins and SpinAddValue 2 the result is 5, and the extra
        // spin is lost.
        JetpackXmlManager.JetpackDB.Spins = Mathf.Clamp(JetpackXmlManager.JetpackDB.Spins + SpinAddValue, 0, 5);
        JetpackXmlManager.JetpackDB.Settings.SpinVideoAdsLeft = MaxVideoAdsSpins;
        SpinsText.text = JetpackXmlManager.JetpackDB.Spins + "/5";
        VideoAdsSpinsText.text = JetpackXmlManager.JetpackDB.Settings.SpinVideoAdsLeft + "/5";
        AddedValueFX.CallAddValueFX(SpinsText.transform.position);
        // The new cycle counts from now rather than from the old deadline, so any time that passed
        // beyond the deadline is dropped.
        JetpackXmlManager.JetpackDB.Dates.SpinsInitialeTime = DateTime.Now;
        JetpackXmlManager.Save();
    }

}
