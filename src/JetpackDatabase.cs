/*
 * JetpackDatabase is the whole save, which JetpackXmlManager writes to XML as one object. Each
 * part starts as a new instance, so a fresh save has no null sections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class JetpackDatabase
{
    public Energy Energy = new Energy();
    public Lives Lives = new Lives();
    public Score Score = new Score();
    public Settings Settings = new Settings();
    public Facebook Facebook = new Facebook();
    public Dates Dates = new Dates();
    public int Spins;
    public int InUse;
    public List<Jetpack> list = new List<Jetpack>();
}
