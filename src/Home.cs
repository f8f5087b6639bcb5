/*
 * Scene navigation for buttons: one method loads the main menu, the other reloads the current
 * scene from scratch.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

[Serializable]
public class Home : MonoBehaviour
{
    public virtual void BackHome()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public virtual void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
