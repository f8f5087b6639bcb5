/*
 * An empty MonoBehaviour with no fields or methods of its own.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using ArabicSupport;
using UnityEngine;


[Serializable]
public class PinkProjectil : MonoBehaviour
{
}
