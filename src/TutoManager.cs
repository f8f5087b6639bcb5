/*
 * Shows the tutorial hint for the active control scheme, tilt or joystick, based on Static.IsTilt
 * at start.
 */
using UnityEngine;

public class TutoManager : MonoBehaviour {
	public int Stage;
	public GameObject TiltText;
	public GameObject JoystickText;

	// Use this for initialization
	public new void Start () {
		if (Static.IsTilt) {
			TiltText.SetActive(true);
			JoystickText.SetActive(false);
		}
		if (!Static.IsTilt) {
			TiltText.SetActive(false);
			JoystickText.SetActive(true);
		}
	}
}
