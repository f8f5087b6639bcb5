/*
 * Keeps this marker only if it is enabled at least 40 units above the camera. When a tagged
 * collider reaches it, it shows a localized message through InfoBox, sends its own name to
 * FBManager and leaves an effect whose sound fades away.
 */
using System;
using SmartLocalization;
using UnityEngine;

[Serializable]
public class Reached : MonoBehaviour
{
    public InfoBox InfoBox;

    private string InfoToSend;

    public Sprite ImageToSend;

    public TextMesh NameDisplay;

    public GameObject FBManager;

    public GameObject FX;

    public JetpackXmlManager JetpackXmlManager;

    public virtual void OnEnable()
    {
        if (!(gameObject.transform.position.y >= Camera.main.transform.position.y + 40f))
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Clignoting" || coll.gameObject.tag == "Sweeping")
        {
            // A child named UserName holding "me" selects the NewHighScore text; any other name is
            // shown after the ReachedFB1 text.
            if (!string.Equals(gameObject.transform.Find("UserName").GetComponent<TextMesh>().text, "me"))
            {
                InfoToSend = LanguageManager.Instance.GetTextValue("ReachedFB1") + " " + NameDisplay.text + "!";
            }
            else
            {
                InfoToSend = LanguageManager.Instance.GetTextValue("NewHighScore");
            }
            InfoBox.CheckAvailability(InfoToSend, ImageToSend);
            FBManager.SendMessage("ScoreBeatenAddID", gameObject.name);
            gameObject.SetActive(false);
            GameObject CloneFX = UnityEngine.Object.Instantiate(FX, transform.position, FX.transform.rotation);
            // The fade is attached to CloneFX, so it runs on after this object is deactivated:
            // full volume for 15 seconds, down to 0 over 1 second, then the clone is destroyed.
            LeanTween.value(CloneFX, 1f, 0f, 1f).setDelay(15f).setOnUpdate((float NewValue) => CloneFX.GetComponent<AudioSource>().volume = NewValue)
                .setOnComplete((Action)delegate
                {
                    UnityEngine.Object.Destroy(CloneFX);
                });
        }
    }
}
