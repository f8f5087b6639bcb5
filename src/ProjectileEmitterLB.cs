/*
 * Fires pooled projectiles on a timer while swinging its aim back and forth, and places a matching
 * enabler object at every shot. Awake fills both pools, OnEnable starts the shot and swing timers,
 * and OnDisable stops them. Shots reuse pool slots in a ring.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileEmitterLB : MonoBehaviour
{
    public GameObject[] ProjectileLBPool;

    public GameObject[] ProjectileLBEnabler;

    public GameObject ProjectileLB;

    public GameObject LBEnabler;

    private int Multiplier;

    public bool Inverse;

    private int Step;

    private int i;

    public int MaxSteps;

    public int Rot;

    public float ShootEvery;

    public float RotEvery;

    public float LifeTime;

    public float Speed;

    public ProjectileEmitterLB()
    {
        Multiplier = -1;
        Rot = 15;
    }

    public virtual void Awake()
    {
        Multiplier = ((!Inverse) ? -1 : 1);
        // Starting at half of MaxSteps puts the first flip halfway through a full sweep, so the
        // swing is centred on the start angle: with MaxSteps 4, steps 2 and 3 turn one way, step 4
        // flips, and steps 4 to 7 turn back.
        Step = MaxSteps / 2;
        transform.Rotate(new Vector3(0f, 0f, 180f));

        for (int Proj = 0; Proj < ProjectileLBPool.Length; Proj++)
        {
            ProjectileLBPool[Proj] = UnityEngine.Object.Instantiate(ProjectileLB, transform.position, transform.rotation);
            ProjectileLBPool[Proj].GetComponent<ProjectileLB>().LifeTime = LifeTime;
            ProjectileLBPool[Proj].GetComponent<ProjectileLB>().Speed = Speed;
        }

        for (int i = 0; i < ProjectileLBEnabler.Length; i++)
        {
            ProjectileLBEnabler[i] = UnityEngine.Object.Instantiate(LBEnabler, transform.position, transform.rotation);
        }
    }

    public virtual void OnEnable()
    {
        InvokeRepeating("Instanciate", 0f, ShootEvery);
        InvokeRepeating("RotateEmitter", RotEvery, RotEvery);
    }

    public virtual void OnDisable()
    {
        CancelInvoke("Instanciate");
        CancelInvoke("RotateEmitter");
    }

    public virtual void Instanciate()
    {
        ProjectileLBPool[i].transform.position = transform.position;
        ProjectileLBPool[i].transform.rotation = transform.rotation;
        ProjectileLBPool[i].SetActive(true);
        // Both arrays share index i, which wraps on the projectile pool's length, so the enabler
        // array needs at least as many slots.
        ProjectileLBEnabler[i].transform.position = transform.position;
        ProjectileLBEnabler[i].transform.rotation = transform.rotation;
        ProjectileLBEnabler[i].SetActive(true);
        i++;
        if (i >= ProjectileLBPool.Length)
        {
            i = 0;
        }
    }

    public virtual void RotateEmitter()
    {
        // MaxSteps must not be zero, or the modulo would throw.
        if (Step % MaxSteps == 0)
        {
            Multiplier = -Multiplier;
        }
        // With Inverse off, Multiplier starts at -1, so the first turns add Rot degrees (15 by
        // default) and each flip reverses them.
        transform.rotation *= Quaternion.Euler(0f, 0f, -Rot * Multiplier);
        Step++;
    }
}
