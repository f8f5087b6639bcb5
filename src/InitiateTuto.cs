/*
 * Resets the saved play count to 1, saves it, then shows a notification popup with localized text.
 */
using System;
using TMPro;
using UnityEngine;
using SmartLocalization;

[Serializable]
public class InitiateTuto : MonoBehaviour
{
    public JetpackXmlManager JetpackXmlManager;
    public GameObject NotifPopup;
    public TMP_Text NotifPopupText;

    public virtual void Initiate()
    {
        // With a count of 1, FirstPlaySession's check takes its first-play branch again.
        this.JetpackXmlManager.JetpackDB.Settings.NumberOfPlays = 1;
        this.JetpackXmlManager.Save();

        NotifPopup.SetActive(true);
        NotifPopupText.text = LanguageManager.Instance.GetTextValue("InitializeNotif");
        // Calls an "Initialise" method on the text's object, passing the string.
        NotifPopupText.gameObject.SendMessage("Initialise", NotifPopupText.text);
    }
}
