/*
 * Once at start, reshapes the text with ArabicFixer using the tashkeel and hinduNumbers options
 * and puts the result on this object's TextMesh.
 */
using System;
using UnityEngine;
using ArabicSupport;
using Object = UnityEngine.Object;

[Serializable]
public class Fix3dTextJS : MonoBehaviour
{
    public string text = string.Empty;
    public bool tashkeel = true;
    public bool hinduNumbers = true;

    public virtual void Start()
    {
        gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
    }

    public virtual void Update()
    {
        
    }
}
