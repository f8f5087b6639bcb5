/*
 * Declares an empty component with no fields or methods of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class PushNotification : MonoBehaviour
{
}
