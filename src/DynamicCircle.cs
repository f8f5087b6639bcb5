/*
 * Moves three chunks out to their target positions and back in an endless loop using LeanTween.
 * OnEnable records where the targets and chunks sit, then calls Open, which tweens each chunk
 * outward and schedules Close after MoveTime plus HoldTime. Close tweens the chunks back, and
 * Chunk1's completion calls Open again. OnDisable stops the loop by cancelling the pending Close
 * and every chunk tween.
 */
using System;
using UnityEngine;

[Serializable]
public class DynamicCircle : MonoBehaviour
{
    public LeanTweenType EaseType;
    public float MoveTime;
    public float HoldTime;
    public GameObject Chunk1,Chunk2,Chunk3;
    private Vector3 Chunk1TargetPos,Chunk2TargetPos,Chunk3TargetPos;
    private Vector3 Chunk1IniPos,Chunk2IniPos,Chunk3IniPos;


    public Transform Chunk1Target,Chunk2Target,Chunk3Target;
    
    public virtual void OnEnable()
    {
        Chunk1TargetPos = Chunk1Target.position;
        Chunk2TargetPos = Chunk2Target.position;
        Chunk3TargetPos = Chunk3Target.position;

        // Start points are captured on each enable, so a chunk disabled mid-tween takes its
        // current spot as its new rest position.
        Chunk1IniPos = Chunk1.transform.position;
        Chunk2IniPos = Chunk2.transform.position;
        Chunk3IniPos = Chunk3.transform.position;
        
        Open();
    }
    
    /// <summary>
    /// Cancels the tweens and the pending Invoke of Close.
    /// </summary>
    public virtual void OnDisable()
    {
        CancelInvoke("Close");
        LeanTween.cancel(Chunk1);
        LeanTween.cancel(Chunk2);
        LeanTween.cancel(Chunk3);
    }
    
    public virtual void Open()
    {
        LeanTween.move(Chunk1, Chunk1TargetPos, MoveTime).setEase(EaseType);
        LeanTween.move(Chunk2, Chunk2TargetPos, MoveTime).setEase(EaseType);
        LeanTween.move(Chunk3, Chunk3TargetPos, MoveTime).setEase(EaseType);

        Invoke("Close", MoveTime + HoldTime);
    }

    public virtual void Close()
    {
        // Only Chunk1 restarts the cycle; the other chunks share MoveTime, so they finish
        // together.
        LeanTween.move(Chunk1, Chunk1IniPos, MoveTime).setEase(EaseType).setOnComplete(()=>{ this.Open(); });
        LeanTween.move(Chunk2, Chunk2IniPos, MoveTime).setEase(EaseType);
        LeanTween.move(Chunk3, Chunk3IniPos, MoveTime).setEase(EaseType);
    }
}
