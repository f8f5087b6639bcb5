using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class SpriteAnimator : MonoBehaviour
{
    public Sprite[] Sprites;
    public float SwitchTime;
    public int i;
    public float Delay;

    /// <summary>
    /// Restarts from the first sprite each enable, dropping the earlier repeat; runs in edit mode too.
    /// </summary>
    public virtual void OnEnable()
    {
        CancelInvoke("Switch");
        i = 0;
        InvokeRepeating("Switch", Delay, SwitchTime);
    }

    public virtual void Switch()
    {
        // Wraps before indexing, so a shrunk array resets to 0 instead of overrunning.
        if (i > Sprites.Length - 1) i = 0;
        GetComponent<SpriteRenderer>().sprite = Sprites[i];
        i++;
    }

}
