/*
 * At startup, picks one prompt from the saved play count. On the first play it shows the language
 * picker, then after three seconds shows the bonus panel, adds addedBonus to stored energy and
 * saves. On even-numbered plays while not connected, it shows a login invite instead. It also
 * shows lives out of 7 and records a rating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FirstPlaySession : MonoBehaviour
{
    public GameObject Bonus;
    public GameObject Languages;
    public GameObject FBLoginInvite;
    public int addedBonus;
    /// <summary>
    /// Keeps the first-play bonus from being added twice if Check runs again on this instance.
    /// </summary>
    bool Checked;
    public JetpackXmlManager JetpackXmlManager;
    public TMP_Text LivesText;
    public Image Progress;
    public Color StartColor;
    public Color EndColor;

    public virtual void OnEnable()
    {
        LivesText.text = this.JetpackXmlManager.JetpackDB.Lives.NumberOfLives + "/7";
    }
	
    public virtual void Start()
    {
        StartCoroutine(Check());
    }
	
    public virtual IEnumerator Check()
    {
        // A count of 1 takes the bonus branch, 2 or 4 the invite branch, and 3 or 5 neither.
        if ((this.JetpackXmlManager.JetpackDB.Settings.NumberOfPlays == 1) && !Checked)
        {
            Checked = true;
            Languages.SetActive(true);
            yield return new WaitForSeconds(3);
            Bonus.SetActive(true);
            this.JetpackXmlManager.JetpackDB.Energy.Plotonium = this.JetpackXmlManager.JetpackDB.Energy.Plotonium + addedBonus;
            this.JetpackXmlManager.Save();
        }
        else if (this.JetpackXmlManager.JetpackDB.Settings.NumberOfPlays % 2 == 0 && !this.JetpackXmlManager.JetpackDB.Facebook.Connected)
        {
            FBLoginInvite.SetActive(true);
        }
    }
	
    public virtual void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.AlveTor.Celestine");
        // The rated flag is stored only after the page is opened.
        this.JetpackXmlManager.JetpackDB.Settings.Rated = true;
        this.JetpackXmlManager.Save();							
    }
}
