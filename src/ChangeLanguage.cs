/*
 * Drives a language picker: each of seven handlers switches the localization language by culture
 * code, recolours the seven labels so only the matching one uses SelectColor, disables only the
 * matching button, and stores an index from 0 to 6 in the settings before saving. OnEnable reads
 * that stored index and replays the matching handler, so the panel shows the saved choice each
 * time it becomes active. The index order is English 0, Arabic 1, Frensh 2, Spanish 3, Chinese 4,
 * Portuguese 5, Russian 6, and OnEnable and the handlers must keep it in step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SmartLocalization;
using TMPro;
[Serializable]
public class ChangeLanguage : MonoBehaviour
{
    /// <summary>
    /// One button per language; every handler sets the active language's button non-interactable
    /// and the other six interactable.
    /// </summary>
    public Button ArabicButton;
    public Button EnglishButton;
    public Button FrenshButton;

    public Button SpanichButton;
    public Button ChineseButton;
    public Button PortugueseButton;
    public Button RussianButton;


    /// <summary>
    /// Labels recoloured on every switch: the active language's label gets SelectColor and the
    /// other six get Color.white.
    /// </summary>
    public TMP_Text ArabicText;
    public TMP_Text EnglishText;
    public TMP_Text FrenshText;
    public TMP_Text SpanichText;
    public TMP_Text PortugueseText;
    public TMP_Text ChineseText;

    public TMP_Text RussianText;
    /// <summary>
    /// Highlight colour for the active language's label; the inactive labels always use white.
    /// </summary>
    public Color SelectColor;

        //Jetpack Xml Manager
    public JetpackXmlManager JetpackXmlManager;
    
     /// <summary>
     /// Compares the saved index with 0 to 6 in turn. Only one branch can match, because each
     /// handler writes back the same index it was chosen by, so later checks fail. A value outside
     /// 0 to 6 runs no handler and leaves labels and buttons as they were. Because every handler
     /// also calls Save, showing the panel rewrites the settings even when nothing changed.
     /// </summary>
     public virtual void OnEnable ()
    {
        if (JetpackXmlManager.JetpackDB.Settings.Language == 0)
        English();
        if (JetpackXmlManager.JetpackDB.Settings.Language == 1)
        Arabic();
        if (JetpackXmlManager.JetpackDB.Settings.Language == 2)
        Frensh();
        if (JetpackXmlManager.JetpackDB.Settings.Language == 3)
        Spanish();
        if (JetpackXmlManager.JetpackDB.Settings.Language == 4)
        Chinese();
        if (JetpackXmlManager.JetpackDB.Settings.Language == 5)
        Portuguese();
        if (JetpackXmlManager.JetpackDB.Settings.Language == 6)
        Russian();

		
	}
    
    /// <summary>
    /// Index 0, culture code "en". Like every handler, it sets all seven labels and all seven
    /// buttons, so adding a language means adding a line to each handler plus a branch in OnEnable.
    /// </summary>
    public virtual void English()
    {
      
        // The language switch runs first; the label and button updates after it do not depend on
        // its result.
        LanguageManager.Instance.ChangeLanguage("en");
        ArabicText.color = Color.white;
         EnglishText.color = SelectColor;
         FrenshText.color = Color.white;
         SpanichText.color = Color.white;
         ChineseText.color = Color.white;
         PortugueseText.color = Color.white;
         RussianText.color = Color.white;


        // Only the active language's button is disabled; re-enabling the rest undoes whichever
        // button the previous handler disabled.
        ArabicButton.interactable = true;
        EnglishButton.interactable = false;
        FrenshButton.interactable = true;
        PortugueseButton.interactable = true;
        SpanichButton.interactable = true;
        ChineseButton.interactable = true;
        RussianButton.interactable = true;

             //JETPACK SAVE 
        JetpackXmlManager.JetpackDB.Settings.Language = 0;
        // Saves the index written just above, so the next OnEnable restores this language.
        JetpackXmlManager.Save();
    }
    /// <summary>
    /// Index 1, culture code "ar-SA", which includes a region, unlike "en", "fr", "es", "pt" and
    /// "ru".
    /// </summary>
    public virtual void Arabic()
    {
       
         LanguageManager.Instance.ChangeLanguage("ar-SA");
         ArabicText.color = SelectColor;
         EnglishText.color = Color.white;
         FrenshText.color = Color.white;
         SpanichText.color = Color.white;
         ChineseText.color = Color.white;
         PortugueseText.color = Color.white;
         RussianText.color = Color.white;



         ArabicButton.interactable = false;
         EnglishButton.interactable = true;
         FrenshButton.interactable = true;
         PortugueseButton.interactable = true;
         SpanichButton.interactable = true;
         ChineseButton.interactable = true;
         RussianButton.interactable = true;


             //JETPACK SAVE 
        JetpackXmlManager.JetpackDB.Settings.Language = 1;
        // Saves index 1 so a later OnEnable calls Arabic again.
        JetpackXmlManager.Save();
    
       
    }
    /// <summary>
    /// Index 2, culture code "fr".
    /// </summary>
    public virtual void Frensh()
    {
        LanguageManager.Instance.ChangeLanguage("fr");
         ArabicText.color = Color.white;
         EnglishText.color = Color.white;
         FrenshText.color = SelectColor;
         SpanichText.color = Color.white;
         ChineseText.color = Color.white;
         PortugueseText.color = Color.white;
         RussianText.color = Color.white;


        ArabicButton.interactable = true;
        EnglishButton.interactable = true;
        FrenshButton.interactable = false;
        PortugueseButton.interactable = true;
        SpanichButton.interactable = true;
        ChineseButton.interactable = true;
        RussianButton.interactable = true;

            //JETPACK SAVE 
        JetpackXmlManager.JetpackDB.Settings.Language = 2;
        // Saves index 2 for OnEnable to replay.
        JetpackXmlManager.Save();
  
    }

    /// <summary>
    /// Index 3, culture code "es".
    /// </summary>
    public virtual void Spanish()
    {
        LanguageManager.Instance.ChangeLanguage("es");
         ArabicText.color = Color.white;
         EnglishText.color = Color.white;
         FrenshText.color = Color.white;
         SpanichText.color = SelectColor;
         ChineseText.color = Color.white;
         PortugueseText.color = Color.white;
         RussianText.color = Color.white;


        ArabicButton.interactable = true;
        EnglishButton.interactable = true;
        FrenshButton.interactable = true;
        PortugueseButton.interactable = true;
        SpanichButton.interactable = false;
        ChineseButton.interactable = true;
        RussianButton.interactable = true;

        //JETPACK SAVE 
        JetpackXmlManager.JetpackDB.Settings.Language = 3;
        // Saves index 3 for OnEnable to replay.
        JetpackXmlManager.Save();
  
    }

    /// <summary>
    /// Index 4, culture code "zh-CN", region-qualified like the Arabic code.
    /// </summary>
    public virtual void Chinese()
    {
        LanguageManager.Instance.ChangeLanguage("zh-CN");
         ArabicText.color = Color.white;
         EnglishText.color = Color.white;
         FrenshText.color = Color.white;
         SpanichText.color = Color.white;
         ChineseText.color = SelectColor;
         PortugueseText.color = Color.white;
         RussianText.color = Color.white;



        ArabicButton.interactable = true;
        EnglishButton.interactable = true;
        FrenshButton.interactable = true;
        PortugueseButton.interactable = true;
        SpanichButton.interactable = true;
        ChineseButton.interactable = false;
        RussianButton.interactable = true;

            //JETPACK SAVE 
        JetpackXmlManager.JetpackDB.Settings.Language = 4;
        // Saves index 4 for OnEnable to replay.
        JetpackXmlManager.Save();
  
    }

    /// <summary>
    /// Index 5, culture code "pt".
    /// </summary>
    public virtual void Portuguese()
    {
        LanguageManager.Instance.ChangeLanguage("pt");
         ArabicText.color = Color.white;
         EnglishText.color = Color.white;
         FrenshText.color = Color.white;
         SpanichText.color = Color.white;
         ChineseText.color = Color.white;
         PortugueseText.color = SelectColor;
         RussianText.color = Color.white;



        ArabicButton.interactable = true;
        EnglishButton.interactable = true;
        FrenshButton.interactable = true;
        PortugueseButton.interactable = false;
        SpanichButton.interactable = true;
        ChineseButton.interactable = true;
        RussianButton.interactable = true;


            //JETPACK SAVE 
        JetpackXmlManager.JetpackDB.Settings.Language = 5;
        // Saves index 5 for OnEnable to replay.
        JetpackXmlManager.Save();
    
    }

    /// <summary>
    /// Index 6, the highest value OnEnable checks; culture code "ru".
    /// </summary>
    public virtual void Russian()
    {
        LanguageManager.Instance.ChangeLanguage("ru");
         ArabicText.color = Color.white;
         EnglishText.color = Color.white;
         FrenshText.color = Color.white;
         SpanichText.color = Color.white;
         ChineseText.color = Color.white;
         PortugueseText.color = Color.white;
         RussianText.color = SelectColor;


        ArabicButton.interactable = true;
        EnglishButton.interactable = true;
        FrenshButton.interactable = true;
        PortugueseButton.interactable = true;
        SpanichButton.interactable = true;
        ChineseButton.interactable = true;
        RussianButton.interactable = false;


             //JETPACK SAVE 
        JetpackXmlManager.JetpackDB.Settings.Language = 6;
        // Saves index 6 for OnEnable to replay.
        JetpackXmlManager.Save();

    }
}
