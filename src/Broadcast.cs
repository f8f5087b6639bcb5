/*
 * Starts the rain, lightning and fog systems, then reports the weather through InfoBox every half
 * DayNight day, with the first report 1.5 seconds in.
 */
using System;
using UnityEngine;
using SmartLocalization;

[System.Serializable]
public class Broadcast : MonoBehaviour 
{
	public DayNight DayNight;
	public Rain Rain;
	public ThunderSystem Lightening;
	public FogEffect Fog;
	public InfoBox InfoBox;
	public Sprite ImageToSendFB;
	public Sprite ImageToSend;

	public virtual void StartBroadcasting()
	{
			Rain.Begin();
			Lightening.Begin();
			Fog.Begin();
			InvokeRepeating("CheckWeather", 1.5f, DayNight.OneDayTime / 2);
	}
	
	/// <summary>
	/// Each combination of the three flags maps to exactly one localized key. None gives Clear, and
	/// all three give Stormy. Fog without rain gives Overcast, and lightning alone gives Thunder.
	/// Rain with anything short of both fog and lightning gives Shower. The separate if blocks
	/// never overlap, so one message goes out per call.
	/// </summary>
	public virtual void CheckWeather()
	{
				// The flags are read once, so every branch below judges the same snapshot.
				bool IsRaining = Rain.Raining;
				bool IsFoging = Fog.Foging;
				bool IsLightening = Lightening.Thundering;

				if(!IsRaining && !IsFoging && !IsLightening)
				InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue("Clear"), ImageToSend);

				if(IsRaining)
				{
							if(IsFoging)
							{
										if(IsLightening)
										   InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue("Stormy"), ImageToSend);
							}
				}

				if(!IsRaining)
				{
						if(IsFoging && !IsLightening)
						  InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue("Overcast"), ImageToSend);
				}

				if(IsRaining && !IsFoging && !IsLightening)
				InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue("Shower"), ImageToSend);

				if(!IsRaining && !IsFoging)
				{
							if(IsLightening)
							InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue("Thunder"), ImageToSend);
				}

				if(IsRaining)
				{
							if(IsFoging && !IsLightening)
							InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue("Shower"), ImageToSend);
				}

				if(IsRaining && !IsFoging)
				{
							if(IsLightening)
							InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue("Shower"), ImageToSend);
				}

				if(!IsRaining)
				{
							if(IsFoging)
							{
										if(IsLightening)
										InfoBox.CheckAvailability( LanguageManager.Instance.GetTextValue("Overcast"), ImageToSend);
							}
				}
	}

}
