/*
 * Switches audio mixer snapshots and background music objects between the menu, gameplay, music
 * and mute states. IsSound and IsMusic are static, so the choice carries across scenes. Each new
 * instance's Start reapplies it and picks the menu or in-game snapshot by the scene name.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
[Serializable]
public class SoundManager : MonoBehaviour
{
    public AudioMixerSnapshot UiShot;
    public AudioMixerSnapshot InGameSnapshot;
    public AudioMixerSnapshot MuteSnapshot;
    public AudioMixerSnapshot MusicOn;
    public AudioMixerSnapshot MusicOff;
    public GameObject UIMusic;
    public GameObject InGameMusic;
    [NonSerialized]
    public static bool IsSound = true;
    [NonSerialized]
    public static bool IsMusic = true;

    public virtual void Start()
    {
        if (IsSound)
        {
            if (SceneManager.GetActiveScene().name == "MainMenu") Ui();
            else InGame();
            if (IsMusic) Music();
            else NoMusic();
        }
        else Mute();
    }

    public virtual void Ui()
    {
        IsSound = true;
        // The menu and gameplay snapshot switches are instant, while the music and mute
        // transitions take one second.
        UiShot.TransitionTo(0f);
        UIMusic.SetActive(true);
        InGameMusic.SetActive(false);
    }

    public virtual void InGame()
    {
        IsSound = true;
        InGameSnapshot.TransitionTo(0f);
        UIMusic.SetActive(false);
        InGameMusic.SetActive(true);
    }

    public virtual void Music()
    {
        // Turning music on or off also marks sound as on.
        IsSound = true;
        IsMusic = true;
        MusicOn.TransitionTo(1f);
    }

    public virtual void NoMusic()
    {
        IsSound = true;
        IsMusic = false;
        MusicOff.TransitionTo(1f);
    }

    public virtual void Mute()
    {
        IsSound = false;
        IsMusic = false;
        // Mute switches to the music-off snapshot too, so Ui alone does not bring music back;
        // CheckSound follows Ui with Music or NoMusic.
        MusicOff.TransitionTo(1f);
        MuteSnapshot.TransitionTo(1f);
    }

}
