/*
 * Links the settings screen's sound and music toggles to SoundManager's static flags. A toggle
 * that is on means its channel is off. Start therefore sets each toggle to the inverse of its
 * flag, and CheckSound pushes the toggle states back to SoundManager and recolours the labels.
 */
#pragma warning disable 618
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
[Serializable]
public class SoundControl : MonoBehaviour
{
    public Color NormalColor;
    public Color DisableColor;
    public Toggle SoundToggle;
    public TMP_Text SoundToggleText;
    public Toggle MusicToggle;
    public TMP_Text MusicToggleText;
    public SoundManager SoundManager;

    public virtual void Start()
    {

        if (SoundManager.IsSound) SoundToggle.isOn = false;
        else SoundToggle.isOn = true;
        if (SoundManager.IsMusic) MusicToggle.isOn = false;
        else MusicToggle.isOn = true;
        CheckSound();
    }

    public virtual void CheckSound()
    {

        // Music is only considered while sound is on; turning sound off greys both labels whatever
        // the music toggle says.
        if (!SoundToggle.isOn)
        {
            SoundToggleText.color = NormalColor;
            SoundManager.Ui();
            if (!MusicToggle.isOn)
            {
                MusicToggleText.color = NormalColor;
                SoundManager.Music();
            }
            else
            {
                MusicToggleText.color = DisableColor;
                SoundManager.NoMusic();
            }
        }

        else
        {
            SoundManager.Mute();
            MusicToggleText.color = DisableColor;
            SoundToggleText.color = DisableColor;
        }
    }

}
