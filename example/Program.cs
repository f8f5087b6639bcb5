// The host's part: loads the menu, ends the logo, picks a world with the menu's buttons, flies it and quits.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Read again on each use, so the loop below sees whichever scene the last frames switched to.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        OpenMenu();
        // The first-run popups are closed in order; Dismiss does nothing to a popup that is not
        // active.
        var first = Object.FindObjectOfType<FirstPlaySession>();
        Dismiss(first.Languages, "Choose your language");
        Dismiss(first.FBLoginInvite, "Log in with Facebook to play with your friends");
        Host.RunSeconds(3.5f);
        Dismiss(first.Bonus, "Welcome gift: +" + first.addedBonus + " plutonium");

        // A false click is reported as a locked button, and the run then quits without playing.
        if (!Host.Click(Object.FindObjectOfType<LockSetting>().StartButton)) { Console.WriteLine("PLAY is locked: no lives left"); Quit(); return; }
        Host.RunSeconds(1);
        var world = Object.FindObjectOfType<WorldManager>().Worlds[0].World;
        Console.WriteLine("Player picks " + world.name + (Host.Click(world) ? "" : " (locked)"));
        Host.RunFrames(1);
        // At most three levels are played, and the loop stops once play is back at the main menu.
        for (int i = 0; i < 3 && Scene != "MainMenu"; i++)
        {
            Console.WriteLine("== Scene " + Scene);
            var marker = Object.FindObjectOfType<Camera>();
            LevelSession.Play();
            Host.RunFrames(1);
            // A destroyed Unity object compares equal to null while its reference is still set. A
            // camera that vanished after a frame therefore means a new scene loaded, and Home is
            // not pressed.
            if (marker is not null && marker == null) continue; // the level loaded the next scene itself
            var home = Object.FindObjectOfType<Home>();
            // With no Home button in the scene, the loop ends.
            if (home == null) break;
            Console.WriteLine("Player presses Home");
            home.BackHome();
            Host.RunFrames(1);
        }
        // Coming back to the menu opens it again, and JetpackXmlManager.Awake counts that as one
        // more play.
        if (Scene == "MainMenu") OpenMenu();
        Quit();
    }

    static void OpenMenu()
    {
        Host.RunSeconds(2);
        Console.WriteLine("== Scene " + Scene + ": logo shown");
        Object.FindObjectOfType<LoadingManager>().CanLoadGame();
        Host.RunSeconds(1.1f);
        Totals();
    }

    static void Totals()
    {
        var header = Object.FindObjectOfType<WorkshopTrigger>();
        var db = header.JetpackXmlManager.JetpackDB;
        Console.WriteLine("Menu: lives " + header.GlobalLives.text + ", energy units " + db.Energy.EnergyUnits + ", plutonium " + header.GlobalPu.text
            + ", spins " + Object.FindObjectOfType<SpinGenerator>().SpinsText.text + ", plays " + db.Settings.NumberOfPlays);
    }

    /// <summary>
    /// The popup needs a PopupAnim whose MessageBox has a child named "Close" with a Button.
    /// Transform.Find gives null for a missing child, so GetComponent would then throw.
    /// </summary>
    static bool Dismiss(GameObject popup, string message)
    {
        if (!popup.activeSelf) return false;
        Console.WriteLine("Popup: " + message);
        Host.Click(popup.GetComponent<PopupAnim>().MessageBox.transform.Find("Close").GetComponent<Button>());
        Host.RunSeconds(0.5f);
        return true;
    }

    static void Quit()
    {
        Console.WriteLine("Player quits: the game saves");
        Application.Quit();
    }
}
