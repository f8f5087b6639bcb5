/*
 * CanLoadGame resets the time scale, fills the bar from 0 to 1 and fades the icon in over one
 * second, then shows MainMenu and hides this loading screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class LoadingManager : MonoBehaviour
{

    public GameObject MainMenu;

    public GameObject Icone;

    public Image FillAmount;

    public LoadingManager ()
    {
    }

    public virtual void CanLoadGame()
    {
        Time.timeScale = 1;
        LeanTween.value(FillAmount.gameObject, 0, 1f, 1f).setOnUpdate(delegate(float NewValue)
        {
            FillAmount.fillAmount = NewValue;
        });
        LeanTween.alpha(Icone.GetComponent<RectTransform>(), 1, 1).setOnComplete(delegate()
        {
            MainMenu.SetActive(true);
            this.gameObject.SetActive(false);
        });
    }
}
