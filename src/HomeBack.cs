/*
 * Each time a camera starts seeing this renderer, the background scroll direction flips.
 */
using System;
using UnityEngine;

[Serializable]
public class HomeBack : MonoBehaviour
{
    public BackgroundScroll BackgroundScroll;
    
    public virtual void OnBecameVisible()
    {
        BackgroundScroll.Multiplier = -BackgroundScroll.Multiplier;
    }
}
