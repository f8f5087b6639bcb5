/*
 * Fills the end-of-run score panel from the saved jetpack data and the current altitude, then
 * moves on. Enabling the panel runs SetScore, which updates the grade, hands off to BestAltitude
 * and saves; a new best starts a delayed effect and messages FBHolder. SceneLoader loads NextScene
 * when Finish.Crossed is set, otherwise MainMenu.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
[Serializable]
public class ScoreSettings : MonoBehaviour
{
    public Text PlotoniumText;
    public Text AltitudeText;
    public Text BestAltitudeText;
    public Text LivesText;
    public Finish Finish;
    public LeanTweenType EaseType;
    public string NextScene;
    public ControlSystem ControlSystem;
    public Text GradeText;
    public Image BestAltitudeFX;
    public GameObject FBHolder;
    public JetpackXmlManager JetpackXmlManager;
    public GameObject UnityAds;
    public Static Static;
    public SoundManager SoundManager;
    public ScoreSettings() { }

    /// <summary>
    /// Runs every time the score panel is shown: switches audio to the menu snapshot while sound is
    /// on, pauses through Static, reports play time to the ads object, then writes and saves the score.
    /// </summary>
    public virtual void OnEnable()
    {
        if (SoundManager.IsSound) SoundManager.Ui();
        Static.TutoPause();
        UnityAds.SendMessage("Gifts", Static.PlayTime);
        SetScore();
    }

    public virtual void SetScore()
    {
        // Altitude is truncated to int and then clamped, so 104.7 shows 100% and -3.2 shows 0%.
        AltitudeText.text = Mathf.Clamp((int)ControlSystem.Altitude, 0, 100) + "%";
        PlotoniumText.text = JetpackXmlManager.JetpackDB.Energy.Plotonium.ToString();
        BestAltitudeText.text = JetpackXmlManager.JetpackDB.Score.BestAltitude + "%";
        LivesText.text = JetpackXmlManager.JetpackDB.Lives.NumberOfLives + "/7";
        // Adds play minutes rounded by Convert.ToInt32, which rounds halves to even: 90 seconds is
        // 1.5 and adds 2, while 150 seconds is 2.5 and also adds 2.
        JetpackXmlManager.JetpackDB.Score.Grade = JetpackXmlManager.JetpackDB.Score.Grade + Convert.ToInt32(Static.PlayTime / 60f);
        // A grade of zero is raised to 1, so a first short run still shows 1.
        if (JetpackXmlManager.JetpackDB.Score.Grade == 0) JetpackXmlManager.JetpackDB.Score.Grade = 1;
        GradeText.text = JetpackXmlManager.JetpackDB.Score.Grade.ToString();
        BestAltitude();
        JetpackXmlManager.Save();
    }

    public virtual void BestAltitude()
    {
        // The comparison is strict, so matching the stored best does not count as a new best.
        if (Mathf.Clamp((int)ControlSystem.Altitude, 0, 100) > JetpackXmlManager.JetpackDB.Score.BestAltitude)
        {
            StartCoroutine(BestAltitFX());
            // In the Tutorial scene the effect and messages still run, but the stored best stays
            // unchanged.
            if (SceneManager.GetActiveScene().name != "Tutorial")
                JetpackXmlManager.JetpackDB.Score.BestAltitude = Mathf.Clamp((int)ControlSystem.Altitude, 0, 100);
            JetpackXmlManager.Save();
            BestAltitudeText.text = JetpackXmlManager.JetpackDB.Score.BestAltitude + "%";
            FBHolder.SendMessage("SetScore");
            FBHolder.SendMessage("SendBeatenScore");
        }
    }

    public virtual IEnumerator BestAltitFX()
    {
        // The effect appears after three seconds, then doubles in scale and fades to alpha 0 over
        // half a second.
        yield return new WaitForSeconds(3);
        BestAltitudeFX.gameObject.SetActive(true);
        LeanTween.scale(BestAltitudeFX.gameObject.GetComponent<RectTransform>(), new Vector3(2, 2, 2), 0.5f);
        LeanTween.alpha(BestAltitudeFX.gameObject.GetComponent<RectTransform>(), 0, 0.5f);
    }

    public virtual void SceneLoader()
    {
        if (Finish.Crossed)
        {
            // Crossing the finish raises energy to at least 50 before the next scene loads; higher
            // values are kept.
            if (JetpackXmlManager.JetpackDB.Energy.EnergyUnits < 50)
                JetpackXmlManager.JetpackDB.Energy.EnergyUnits = 50;
            JetpackXmlManager.Save();
            SceneManager.LoadScene(NextScene);
        }
        else
        {
            SceneManager.LoadScene("MainMenu");
        }

        gameObject.SetActive(false);
    }

}
