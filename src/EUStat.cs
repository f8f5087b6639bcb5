/*
 * Runs an energy HUD from JetpackDB's EnergyUnits: a fill bar, a "units/TankSize" label, a
 * low-energy alarm and a "+N" pickup popup. Update refreshes the bar and label only while the game
 * is on and the player is not hit, and switches the alarm when energy crosses 30. AddTrigered adds
 * energy, clamped to 0..TankSize, and grows the popup total. FadeOut's completion resets that
 * total through Initialise.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class EUStat : MonoBehaviour
{
    public ControlSystem ControlSystem;
    public AudioSource AudioSource1;
    public GameObject AddElement;
    public bool CanAlarm;
    public float TankSize;
    public int TotalValueToAdd;
    public Image EnergyFillAmount;
    public Color CriticalColor;
    public Text EUText;
    public GameObject EnergyLow;
    public JetpackXmlManager JetpackXmlManager;
	
    public virtual void OnEnable()
    {
        AudioSource1 = GetComponent<AudioSource>();
        // Because CanAlarm starts false, the first in-game Update above 30 calls AlarmOff. At 30
        // or below, no alarm fires until energy first rises above 30.
        CanAlarm = false;
        EUText.text = JetpackXmlManager.JetpackDB.Energy.EnergyUnits + "/" + TankSize;

        Color tempColor = AddElement.GetComponent<Text>().color;
        tempColor.a = 0;
        AddElement.GetComponent<Text>().color = tempColor;

        // TankSize is a float, so this is a 0..1 fraction; for example, 45 units in a 90 tank
        // fills half.
        EnergyFillAmount.fillAmount = JetpackXmlManager.JetpackDB.Energy.EnergyUnits / TankSize;
    }

    public virtual void Update()
    {
        if (!ControlSystem.IsHitted && ControlSystem.IsGameOn)
        {
            // CanAlarm works as an edge flag: Alarm runs once when energy drops to 30 or below,
            // and AlarmOff runs once when it rises back above 30.
            if (JetpackXmlManager.JetpackDB.Energy.EnergyUnits <= 30 && CanAlarm)
            {
                CanAlarm = false;
                Alarm();
            }
            else if (JetpackXmlManager.JetpackDB.Energy.EnergyUnits > 30 && !CanAlarm)
            {
                CanAlarm = true;
                AlarmOff();
            }

            EnergyFillAmount.fillAmount = JetpackXmlManager.JetpackDB.Energy.EnergyUnits / TankSize;
            EUText.text = JetpackXmlManager.JetpackDB.Energy.EnergyUnits + "/" + TankSize;
        }

    }

    public virtual void Alarm()
    {
        
        LeanTween.alpha(EnergyLow.GetComponent<RectTransform>(), 1, 0.5f).setLoopPingPong();
        EnergyFillAmount.color = CriticalColor;
    }

    public virtual void AlarmOff()
    {
        LeanTween.cancel(EnergyLow);
        LeanTween.alpha(EnergyLow.GetComponent<RectTransform>(), 0, 1);
        EnergyFillAmount.color = Color.white;
    }

    public virtual void UpdateVolume(float NewValue)
    {
        // Maps 0..1 onto a volume of 0..0.3; for example, 0.5 gives 0.15.
        AudioSource1.volume = Mathf.Lerp(0,0.3f, NewValue);
    }

    public virtual void AddTrigered(int NewValue)
    {
        // Example: 80 units plus 30 with a TankSize of 100 stores 100.
        JetpackXmlManager.JetpackDB.Energy.EnergyUnits = (int) Mathf.Clamp(JetpackXmlManager.JetpackDB.Energy.EnergyUnits + NewValue, 0, TankSize);
        
        TotalValueToAdd = TotalValueToAdd + NewValue;
        AddElement.GetComponent<Text>().text = "+" + TotalValueToAdd;
        
        // Cancelling also stops a pending fade-out, so quick pickups keep the popup visible and
        // the total keeps growing until one full fade finishes.
        LeanTween.cancel(AddElement);
        LeanTween.alphaText(AddElement.GetComponent<RectTransform>(), 1, 1).setOnComplete(FadeOut).setEase(LeanTweenType.easeOutExpo);
    }

    public virtual void FadeOut()
    {
        LeanTween.alphaText(AddElement.GetComponent<RectTransform>(), 0, 1)
            .setEase(LeanTweenType.easeOutExpo).setDelay(1).setOnComplete(Initialise);
    }

    public virtual void Initialise()
    {
        TotalValueToAdd = 0;
    }
}
