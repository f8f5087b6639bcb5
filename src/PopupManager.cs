using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PopupManager : MonoBehaviour
{
    private GameObject Showing;
    private List<GameObject> Waiting = new List<GameObject>();

    // Sent by PopupAnim.OnEnable: shown at once when the way is clear, else queued.
    public virtual void AskPermission(GameObject Popup)
    {
        if (Popup == Showing || Waiting.Contains(Popup)) return;
        if (IsShowing()) Waiting.Add(Popup);
        else Show(Popup);
    }

    // Sent by PopupAnim.OnDisable, by the shown popup or by a waiting one closed before its turn.
    public virtual void WayCleared()
    {
        Waiting.RemoveAll(p => p == null || !p.activeInHierarchy);
        if (IsShowing()) return;
        Showing = null;
        if (Waiting.Count > 0)
        {
            GameObject next = Waiting[0];
            Waiting.RemoveAt(0);
            Show(next);
        }
    }

    private bool IsShowing()
    {
        return Showing != null && Showing.activeInHierarchy;
    }

    private void Show(GameObject Popup)
    {
        Showing = Popup;
        Popup.GetComponent<PopupAnim>().Appear();
    }
}
