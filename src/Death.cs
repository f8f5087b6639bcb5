/*
 * Death is the menu that appears after a hit. Resume either returns to the main menu when no lives
 * are left, which the Tutorial skips, or puts the player back at the respawn point with physics
 * and animation restored. For BlinkTime seconds after that, the player's collision object carries
 * the tag "Clignoting" instead of "Player".
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class Death : MonoBehaviour
{
    public ControlSystem ControlSystem;
    public JetpackXmlManager JetpackXmlManager;
    public float BlinkTime = 2;

    public virtual void Resume()
    {
        if (JetpackXmlManager.JetpackDB.Lives.NumberOfLives <= 0 && SceneManager.GetActiveScene().name != "Tutorial")
        {
            SceneManager.LoadScene("MainMenu");
            return;
        }
        gameObject.SetActive(false);
        Vector3 respawn = ControlSystem.RespawnPoint.position;
        ControlSystem.transform.position = new Vector3(respawn.x, respawn.y, ControlSystem.transform.position.z);
        ControlSystem.RB.velocity = Vector2.zero;
        ControlSystem.RB.isKinematic = false;
        ControlSystem.MyAnimator.enabled = true;
        ControlSystem.IsHitted = false;
        ControlSystem.IsGameOn = true;
        ControlSystem.PlayerCollision.tag = "Clignoting";
        // Run by the player, which stays active while this menu hides.
        ControlSystem.StartCoroutine(Blink());
    }

    /// <summary>
    /// Resume starts this on the player, so the tag is restored even though this object is
    /// inactive.
    /// </summary>
    IEnumerator Blink()
    {
        yield return new WaitForSeconds(BlinkTime);
        ControlSystem.PlayerCollision.tag = "Player";
    }
}
