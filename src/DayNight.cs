using System;
using UnityEngine;

[Serializable]
public class DayNight : MonoBehaviour
{
    public float OneDayTime = 120;
    public bool IsNight;
    public Broadcast Broadcast;

    public virtual void Awake()
    {
        IsNight = UnityEngine.Random.Range(0, 2) == 1;
    }

    // Weather starts once every Awake has run; IsNight turns over every half day.
    public virtual void Start()
    {
        if (Broadcast != null) Broadcast.StartBroadcasting();
        InvokeRepeating("TurnOver", OneDayTime / 2, OneDayTime / 2);
    }

    public virtual void TurnOver()
    {
        IsNight = !IsNight;
    }
}
