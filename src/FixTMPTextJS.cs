using System;
using UnityEngine;
using TMPro;
using ArabicSupport;
using Object = UnityEngine.Object;

[Serializable]
public class FixTMPTextJS : MonoBehaviour
{
    public bool tashkeel = true;
    public bool hinduNumbers = true;

    /// <summary>
    /// Receives SendMessage("Initialise", text) after a caller sets the text; needs a TMP_Text here.
    /// </summary>
    public virtual void Initialise(string text)
    {
        gameObject.GetComponent<TMP_Text>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
    }
}
