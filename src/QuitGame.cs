/*
 * Quits the application on request and saves through JetpackXmlManager whenever the application
 * quits.
 */
using System;
using UnityEngine;

[Serializable]
public class QuitGame : MonoBehaviour
{
    public JetpackXmlManager JetpackXmlManager;

    public virtual void Quit()
    {
        Application.Quit();
    }

    public virtual void OnApplicationQuit()
    {
        JetpackXmlManager.Save();
    }
}
