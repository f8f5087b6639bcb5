/*
 * Shows the player's vertical speed three ways: as a dial needle angle, as a text readout and as a
 * background tint.
 */
#pragma warning disable 618
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class SpeedDisplayer : MonoBehaviour
{
    public RectTransform Indicator;
    public Text SpeedText;
    public ControlSystem ControlSystem;
    public Color NormalColor;
    public Color BoostColor;
    public float n;
    public float OutputHigh;
    public float OutputLow;
    public float InputHigh;
    public float InputLow;
    public float Input;

    public virtual void Start()
    {
        OutputHigh = -250;
        OutputLow = 0;
        InputHigh = 10;
        InputLow = 0;
        Input = Mathf.Abs(ControlSystem.RB.velocity.y);
    }

    public virtual void Update()
    {
        Input = Mathf.Abs(ControlSystem.RB.velocity.y);
        // A linear remap of speed from 0..10 onto an angle of 0..-250. For example, speed 4 gives
        // 4/10 * -250 = -100 degrees. Speed is not clamped, so 12 gives -300.
        n = (Input - InputLow) / (InputHigh - InputLow) * (OutputHigh - OutputLow) + OutputLow;
        float Value;
        Vector3 angles = Indicator.eulerAngles;
        angles.z = n;
        Indicator.eulerAngles = angles;
        // Speed times ten with no decimals, so 3.46 shows 35 Km.
        SpeedText.text = (Mathf.Abs(ControlSystem.RB.velocity.y) * 10).ToString("F0") + " Km";
        // Maps the angle back to 0..1, so speed 4 gives 0.4. Color.Lerp clamps it, so speeds above
        // 10 stay at BoostColor.
        Value = ((n - OutputLow) / (OutputHigh - OutputLow));
        GetComponent<Image>().color = Color.Lerp(NormalColor, BoostColor, Value);
    }

}
