using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class SunMoonSpawner : MonoBehaviour {

	public Prb MyPrb;
	private int n = 1;
	private int i;
	public bool IsSun;
	public DayNight DayNight;
	
	/// <summary>
	/// Scales the object randomly, rolls whether it appears, and then lets day or night decide.
	/// </summary>
	public virtual void Start()
	{
		transform.localScale = transform.localScale*UnityEngine.Random.Range(0.5f, 1.3f);
		 if (MyPrb== Prb.HardlyEver) {
			n = 6;
		}
		
		if (MyPrb== Prb.Rare) {
			n = 5;
		}
		
		if (MyPrb== Prb.SomeTimes) {
			n = 4;
		}
		
		if (MyPrb== Prb.Often) {
			n = 3;
		}
		
		if (MyPrb== Prb.Usually) {
			n = 2;
		}
		
		 if (MyPrb== Prb.Always) {
			n = 1;
		}
		
		// The integer Range excludes its maximum, so the result falls in [1, n]: one chance in n.
		// With Always, n is 1, so i is 1.
		i = UnityEngine.Random.Range(1, n + 1);
		if (i == 1) {
			gameObject.SetActive(true);
		}
		else {
			gameObject.SetActive(false);
		}
		
		 // These branches cover every case: the wrong time of day hides the object, the right one
		 // keeps the random roll above.
		 if (DayNight.IsNight && IsSun) {
			gameObject.SetActive(false);
		}
		else  if (DayNight.IsNight && !IsSun) {
			gameObject.SetActive(i == 1);
		}
		else  if (!DayNight.IsNight && IsSun) {
			gameObject.SetActive(i == 1);
		}
		else  if (!DayNight.IsNight && !IsSun) {
			gameObject.SetActive(false);
		}
	}
}
