using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class JetpackXmlManager : MonoBehaviour
{
    // Shop entries in the save; JetpackPurchase indexes list by its own Jetpacks, so the shop sells at most this many.
    private const int JetpackCount = 6;
    private static JetpackDatabase Database;

    public JetpackDatabase JetpackDB { get { return Database; } }

    static JetpackXmlManager()
    {
        StartRun();
    }

    // Once per run of the app, before any manager exists: loads (or starts) the save.
    private static void StartRun()
    {
        Database = Load();
        Write();
    }

    // Each opening of the main menu counts one more play.
    public virtual void Awake()
    {
        if (SceneManager.GetActiveScene().name != "MainMenu")
            return;
        Database.Settings.NumberOfPlays = Database.Settings.NumberOfPlays + 1;
        Write();
    }

    private static string FilePath
    {
        get { return System.IO.Path.Combine(Application.persistentDataPath, "JetpackDB.xml"); }
    }

    private static JetpackDatabase Load()
    {
        JetpackDatabase db = null;
        try
        {
            if (File.Exists(FilePath))
                using (FileStream stream = File.OpenRead(FilePath))
                    db = new XmlSerializer(typeof(JetpackDatabase)).Deserialize(stream) as JetpackDatabase;
        }
        catch (Exception e)
        {
            Debug.Log("JetpackDB unreadable, starting a new save: " + e.Message);
            db = null;
        }
        if (db == null)
        {
            db = new JetpackDatabase();
            db.Lives.NumberOfLives = 7;
            db.Energy.EnergyUnits = 50;
            db.Dates.FirstLaunchTime = DateTime.Now;
        }
        while (db.list.Count < JetpackCount)
            db.list.Add(new Jetpack());
        db.list[0].PurchaseStat = true;
        return db;
    }

    public void Save()
    {
        Write();
    }

    private static void Write()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream stream = File.Create(FilePath))
            new XmlSerializer(typeof(JetpackDatabase)).Serialize(stream, Database);
    }
}
