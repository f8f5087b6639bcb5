/*
 * Shows the saved score grade from JetpackDB as text once, when the object starts.
 */
using System;
using UnityEngine;

[Serializable]
public class GradeMessage1 : MonoBehaviour
{
    public UnityEngine.UI.Text GradeText;
    public JetpackXmlManager JetpackXmlManager;
    
    public virtual void Start()
    {
        GradeText.text = JetpackXmlManager.JetpackDB.Score.Grade.ToString();
    }
}
