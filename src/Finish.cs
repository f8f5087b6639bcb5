/*
 * Ends a level when the player, in any of four tagged states, reaches this trigger. It pauses the
 * game, stops the boost and hides the in-game menu at once. After one second it enables the camera
 * blur, then either leaves the Tutorial scene or shows the score menu. Finally it sends
 * LevelCompleted to this object's components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class Finish : MonoBehaviour
{
    private BlurOptimized BlurScript;
    public bool Crossed;
    public GameObject ScoreMenu;
    public ControlSystem ControlSystem;
    public GameObject InGameMenu;
    public JetpackSettings JetpackSettings;
    public JetpackXmlManager JetpackXmlManager;
    
    public virtual void Awake()
    {
        BlurScript = Camera.main.GetComponent<BlurOptimized>();
    }
    
    /// <summary>
    /// Unity runs this trigger handler as a coroutine when it returns IEnumerator, which makes the
    /// wait below possible.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "Sweeping" || coll.gameObject.tag == "MHS")
        {
            Static.IsPaused = true;
            ControlSystem.IsGameOn = false;
            JetpackSettings.BoostUseStop();
            Crossed = true;
            InGameMenu.SetActive(false);
            yield return new WaitForSeconds(1);
            BlurScript.enabled = true;
            if (SceneManager.GetActiveScene().name == "Tutorial")
            {
                // With no lives left, for example 0, the Tutorial returns to MainMenu; otherwise
                // it goes to World1-1.
                if (JetpackXmlManager.JetpackDB.Lives.NumberOfLives <= 0)
                {
                    SceneManager.LoadScene("MainMenu");
                }
                else
                {
                    SceneManager.LoadScene("World1-1");
                }
                
            }
            else
            {
                ScoreMenu.SetActive(true);
            }
            // LoadScene takes effect after this frame, so this message is still sent in the
            // Tutorial case.
            gameObject.SendMessage("LevelCompleted");
        }
    }
}
