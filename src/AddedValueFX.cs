/*
 * Lets any code spawn the inspector-assigned effect prefab at a position through static fields,
 * without holding a reference to this component.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

[Serializable]
public class AddedValueFX : MonoBehaviour
{
    public GameObject FX;
    [NonSerialized] public static GameObject MyFX;
    [NonSerialized] public static GameObject Instance;

    public virtual void Start()
    {
        MyFX = FX;
    }

    public static void CallAddValueFX(Vector3 Pos)
    {
        // Start must have run first; Instance holds only the newest copy.
        Instance = Object.Instantiate(MyFX, Pos, MyFX.transform.rotation);
    }
}
