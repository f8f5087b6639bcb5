using System;
using SmartLocalization;
using UnityEngine;

/// <summary>
/// A marker placed at a friend's score height that gives a notice when the player passes it.
/// </summary>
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
        // Markers less than 40 units above the camera are hidden, so already-passed scores don't
        // show.
        if (!(((Component)this).gameObject.transform.position.y >= ((Component)Camera.main).transform.position.y + 40f))
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (((Component)coll).gameObject.tag == "Player" || ((Component)coll).gameObject.tag == "Clignoting" || ((Component)coll).gameObject.tag == "Sweeping")
        {
            // The child named "UserName" holds "me" for the player's own best score, which gets
            // the new-high-score message instead.
            if (!string.Equals(((Component)((Component)this).gameObject.transform.Find("UserName")).GetComponent<TextMesh>().text, "me"))
            {
                InfoToSend = LanguageManager.Instance.GetTextValue("ReachedFB1") + " " + NameDisplay.text + "!";
            }
            else
            {
                InfoToSend = LanguageManager.Instance.GetTextValue("NewHighScore");
            }
            InfoBox.CheckAvailability(InfoToSend, ImageToSend);
            // Passes the object name to the manager as the ID of the beaten score.
            FBManager.SendMessage("ScoreBeatenAddID", ((Component)this).gameObject.name);
            this.gameObject.SetActive(false);
            // The effect is spawned after the marker is deactivated, so it must live on its own.
            // It plays for 15 s, fades over 1 s, then is destroyed.
            GameObject gameObject = UnityEngine.Object.Instantiate(FX, ((Component)this).transform.position, FX.transform.rotation);
            LeanTween.value(gameObject, 1f, 0f, 1f).setDelay(15f).setOnUpdate((Action<float>)((float NewValue) => gameObject.GetComponent<AudioSource>().volume = NewValue))
                .setOnComplete((Action)delegate
                {
                    UnityEngine.Object.Destroy(gameObject);
                });
        }
    }
}
