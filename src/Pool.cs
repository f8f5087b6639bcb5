/*
 * Prebuilds one effect instance per slot of each array at Start, with array sizes set in the
 * Inspector, and hands the instances out round-robin with a separate counter per array, so once
 * every instance has been used the oldest is reused.
 */
using System;
using UnityEngine;

[Serializable]
public class Pool : MonoBehaviour
{
	public GameObject OriginalEUFX;
	public GameObject OriginalPlantsTriggerFX;
	public GameObject OriginalBonusDisplayFX;
	public GameObject[] EUFXs;
	public GameObject[] PlantsTriggerFX;
	public GameObject[] BonusDisplayFX;
	private int i;
	private int f;
	private int n;
	public EUSoundManager EUSoundManager;
	public virtual void Start()
	{
		for(int euIndex = 0; euIndex < EUFXs.Length; euIndex++)
		{
			EUFXs[euIndex] = UnityEngine.Object.Instantiate(OriginalEUFX, transform.position, OriginalEUFX.transform.rotation);
		}
		for(int plantIndex = 0; plantIndex < PlantsTriggerFX.Length; plantIndex++)
		{
			this.PlantsTriggerFX[plantIndex] = UnityEngine.Object.Instantiate(OriginalPlantsTriggerFX, transform.position, OriginalPlantsTriggerFX.transform.rotation);
		}
		for(int bonusIndex = 0; bonusIndex < BonusDisplayFX.Length; bonusIndex++)
		{
			BonusDisplayFX[bonusIndex] = UnityEngine.Object.Instantiate(OriginalBonusDisplayFX, transform.position, OriginalBonusDisplayFX.transform.rotation);
		}
		i = 0;
	}

	public virtual void CallEUFX(Vector3 NewPosition)
	{
		// The counter advances before use: with 3 effects, the calls use slots 1, 2, 0, 1, so slot
		// 0 is first used on the third call.
		i++;
		if(i >= EUFXs.Length)
		{
			i = 0;
		}
		EUFXs[i].transform.position = NewPosition;
		EUSoundManager.SoundToPlay(EUFXs[i]);
		EUFXs[i].GetComponent<ParticleSystem>().Play();
	}

	public virtual void CallOriginalPlantsTriggerFX(Vector3 NewPosition)
	{
		++f;
		if(f >= PlantsTriggerFX.Length)
		{
			f = 0;
		}
		PlantsTriggerFX[f].transform.position = NewPosition;
		PlantsTriggerFX[f].SetActive(true);
	}

	public virtual GameObject CallBonusDisplayFX(Vector3 NewPosition)
	{
		++n;
		if(n >= BonusDisplayFX.Length)
		{
			n = 0;
		}
		// Only repositions and returns the instance; activating or showing it is left to the
		// caller.
		BonusDisplayFX[n].transform.position = NewPosition;
		return BonusDisplayFX[n];
	}
}
