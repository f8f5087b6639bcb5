/*
 * Exercises the main menu's save handling and first screens through the Kit and Host helpers.
 * Tests build or load scenes, advance frames or seconds through Host, then check both the live
 * JetpackDB in memory and the JetpackDB.xml file read back by Disk. Several tests pass the same
 * run directory into a second Kit.NewRun call to act as a later launch of the app, so what the
 * first launch wrote is what the second one reads. Xml gives a manager without loading any scene,
 * while Menu and Pick drive the real MainMenu and are shared with the shop tests through a static
 * import.
 */
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuSaveTests
{
    /// <summary>
    /// Adds a bare JetpackXmlManager on an object named after it; the tests read its JetpackDB
    /// straight after, so the database is expected to be ready as soon as the component is added.
    /// </summary>
    internal static JetpackXmlManager Xml() => Kit.Add<JetpackXmlManager>("JetpackXmlManager");
    /// <summary>
    /// Reads the saved file with its own XmlSerializer instead of asking a manager, which lets a
    /// test tell what reached disk apart from what was only changed in memory.
    /// </summary>
    internal static JetpackDatabase Disk(string dir)
    {
        using var s = File.OpenRead(System.IO.Path.Combine(dir, "JetpackDB.xml"));
        return (JetpackDatabase)new XmlSerializer(typeof(JetpackDatabase)).Deserialize(s);
    }
    /// <summary>
    /// Makes an object already inactive, so a test can show that the code under test is what
    /// switches it on.
    /// </summary>
    static GameObject Off(string name) { var g = Kit.Make(name); g.SetActive(false); return g; }
    // The example's MainMenu scene, opened past its logo.
    internal static JetpackXmlManager Menu()
    {
        // CanLoadGame starts the loading bar; the 1.1 seconds that follow cover the one-second
        // fill checked in the loading test, after which the menu is active and its
        // JetpackXmlManager can be found.
        Kit.Load<LoadingManager>("MainMenu").CanLoadGame();
        Host.RunSeconds(1.1f);
        return Object.FindObjectOfType<JetpackXmlManager>();
    }
    static string Pick()
    {
        // Taps Start and then the first world button, then gives the scene change one frame before
        // reading the active scene name, which is where the game sent that pick.
        Host.Click(Object.FindObjectOfType<LockSetting>().StartButton);
        Host.Click(Object.FindObjectOfType<WorldManager>().Worlds[0].World);
        Host.RunFrames(1);
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void SaveData_FirstRunIsNewAndQuitSavesForTheNextRun()
    {
        // No argument gives a fresh directory; passing the same directory back later acts as a
        // relaunch over the same save.
        string dir = Kit.NewRun();
        // A bare manager on a fresh run reports zero plays, while the MainMenu manager below
        // reports one, so the count of 1 comes from loading the menu scene.
        Assert.Equal(0, Xml().JetpackDB.Settings.NumberOfPlays);
        var xml = Kit.Load<JetpackXmlManager>("MainMenu"); var db = xml.JetpackDB;
        // Defaults of a new save: 7 lives, 50 energy units, 6 jetpack entries with the first one
        // owned, and jetpack 0 in use.
        Assert.Equal((1, 7, 50, 6, true, 0), (db.Settings.NumberOfPlays, db.Lives.NumberOfLives, db.Energy.EnergyUnits, db.list.Count, db.list[0].PurchaseStat, db.InUse));
        var first = db.Dates.FirstLaunchTime;
        // FirstLaunchTime is stamped with local time when the save is created; the 9-second window
        // allows for slow setup.
        Assert.InRange((System.DateTime.Now - first).TotalSeconds, 0, 9);
        db.Score.Grade = 3; db.Lives.NumberOfLives = 4;
        // Quit is the only save step between these edits and the relaunch, so grade 3 and 4 lives
        // reaching the next run shows Quit wrote them.
        xml.GetComponent<QuitGame>().Quit();
        Kit.NewRun(dir);
        db = Kit.Load<JetpackXmlManager>("MainMenu").JetpackDB;
        // The second launch counts as play 2 and keeps the first launch time instead of restamping
        // it.
        Assert.Equal((2, 3, 4, first), (db.Settings.NumberOfPlays, db.Score.Grade, db.Lives.NumberOfLives, db.Dates.FirstLaunchTime));
    }

    [Fact]
    public void AnOldSaveIsCompletedAndADamagedOneGivesANewSave()
    {
        string dir = Kit.NewRun(), file = System.IO.Path.Combine(dir, "JetpackDB.xml");
        // An old save holding only a lives count: missing parts must be filled with defaults while
        // the stored 3 lives are kept.
        File.WriteAllText(file, "<JetpackDatabase><Lives><NumberOfLives>3</NumberOfLives></Lives></JetpackDatabase>");
        Kit.NewRun(dir);
        var db = Xml().JetpackDB;
        // The play count stays 0 because only a bare manager loads here, not the menu scene.
        Assert.Equal((3, 6, true, 0), (db.Lives.NumberOfLives, db.list.Count, db.list[0].PurchaseStat, db.Settings.NumberOfPlays));
        // Truncated XML that can't be parsed; the manager is expected to start a fresh default
        // save and write it out, as Disk confirms with 7 lives.
        File.WriteAllText(file, "<JetpackDatabase><Lives>");
        Kit.NewRun(dir);
        db = Xml().JetpackDB;
        Assert.Equal((7, 50, 0), (db.Lives.NumberOfLives, db.Energy.EnergyUnits, db.Settings.NumberOfPlays));
        Assert.Equal(7, Disk(dir).Lives.NumberOfLives);
    }

    [Fact]
    public void Loading_CanLoadGameFillsTheBarThenOpensTheMenu()
    {
        Kit.NewRun();
        LoadingManager lm = null; GameObject menu = null;
        // Builds the loading screen by hand: an inactive menu, a transparent icon and a fill
        // image.
        Host.Build(() =>
        {
            menu = Off("MainMenu");
            lm = Kit.Add<LoadingManager>("Loading"); lm.MainMenu = menu;
            lm.Icone = Kit.Make("Icon", lm.transform, typeof(RectTransform));
            lm.Icone.AddComponent<Image>().color = Color.clear;
            lm.FillAmount = Kit.Make("Fill", lm.transform, typeof(RectTransform)).AddComponent<Image>();
        });
        // With timeScale at 0 the checks below still expect progress, so the bar is tested to
        // advance while game time is frozen.
        Time.timeScale = 0;
        lm.CanLoadGame();
        Host.RunSeconds(0.5f);
        // Halfway through a one-second fill the bar is near 0.5 and the menu is still off.
        Assert.InRange(lm.FillAmount.fillAmount, 0.4f, 0.6f);
        Assert.False(menu.activeSelf);
        Host.RunSeconds(0.6f);
        // After 1.1 s in total the bar is full, the icon has faded fully in, and the loading
        // object hands over to the menu by deactivating itself.
        Assert.Equal((1f, 1f), (lm.FillAmount.fillAmount, lm.Icone.GetComponent<Image>().color.a));
        Assert.True(menu.activeSelf && !lm.gameObject.activeSelf);
    }

    [Fact]
    public void LogoFadesInAndLoadScreenAddsADotASecondUpToSix()
    {
        Kit.NewRun();
        Image logo = null; LoadScreen ls = null;
        Host.Build(() =>
        {
            // The logo starts transparent and gets a linear ease so its alpha at one second can be
            // predicted.
            logo = Kit.Make("Logo", null, typeof(RectTransform)).AddComponent<Image>(); logo.color = Color.clear;
            logo.gameObject.AddComponent<LogoScene>().EaseType = LeanTweenType.linear;
            ls = Kit.Add<LoadScreen>("LoadScreen");
            ls.DramezaLogo = (RectTransform)Kit.Make("Dramaza", ls.transform, typeof(RectTransform)).AddComponent<Image>().transform;
            ls.LoadingText = Kit.Add<Text>("Text", ls.transform);
        });
        Assert.Equal(0f, ls.DramezaLogo.GetComponent<Image>().color.a);
        string wait = ls.LoadingText.text;
        // Later checks compare against this starting text plus dots.
        Assert.StartsWith("Please Wait...", wait);
        Host.RunSeconds(1.01f);
        // Alpha near 0.5 after one second of a linear ease means a two-second fade; by eight
        // seconds it is fully opaque.
        Assert.InRange(logo.color.a, 0.45f, 0.55f);
        Assert.Equal(wait + ".", ls.LoadingText.text);
        Host.RunSeconds(7f);
        Assert.Equal(1f, logo.color.a);
        // Eight seconds have passed but only six dots were added, so the count stops at six
        // instead of following the seconds.
        Assert.Equal(wait + "......", ls.LoadingText.text);
    }

    [Fact]
    public void FirstRun_TheFirstMenuGrantsTheBonusOnceAndSendsThePickToTheTutorialTillTheNextMenu()
    {
        string dir = Kit.NewRun();
        // First launch: the menu shows full lives and the language picker, and the bonus panel
        // appears only after a delay.
        Menu();
        var s = Object.FindObjectOfType<FirstPlaySession>();
        Assert.Equal("7/7", s.LivesText.text);
        Assert.True(s.Languages.activeSelf && !s.Bonus.activeSelf);
        Host.RunSeconds(3f);
        Assert.True(s.Bonus.activeSelf);
        // The first-run bonus of 50 plutonium is already on disk once the bonus shows.
        Assert.Equal(50, Disk(dir).Energy.Plotonium);
        // On the very first run the world pick goes to the Tutorial instead of the world.
        Assert.Equal("Tutorial", Pick());
        var db = Menu().JetpackDB;
        s = Object.FindObjectOfType<FirstPlaySession>();
        Host.RunSeconds(4f);
        // Second menu: play count 2 and still 50 plutonium on disk, so the bonus is granted only
        // once; the language and bonus panels give way to the login invite.
        Assert.Equal((2, 50), (db.Settings.NumberOfPlays, Disk(dir).Energy.Plotonium));
        Assert.False(s.Bonus.activeSelf || s.Languages.activeSelf);
        Assert.True(s.FBLoginInvite.activeSelf);
        // Once the count passes one, the same pick opens World1-1.
        Assert.Equal("World1-1", Pick());
        Menu();
        Host.Click(GameObject.Find("SettingsButton").GetComponent<Button>());
        var t = Object.FindObjectOfType<InitiateTuto>();
        // Asking for the tutorial from settings shows a notice and rewrites the saved play count
        // to 1, which is why the next pick goes back to the Tutorial.
        Host.Click(t.transform.Find("TutorialButton").GetComponent<Button>());
        Assert.True(t.NotifPopup.activeSelf);
        Assert.False(string.IsNullOrEmpty(t.NotifPopupText.text));
        Assert.Equal(1, Disk(dir).Settings.NumberOfPlays);
        Assert.Equal("Tutorial", Pick());
    }

    [Fact]
    public void LockSettingLocksStartWithoutLivesAndWarnsOnce()
    {
        string dir = Kit.NewRun();
        // IsOutOfLives is a private static flag that outlives each test, so it is cleared by
        // reflection to let the one-time warning show again.
        typeof(LockSetting).GetField("IsOutOfLives", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // Zero lives and 3 energy units, set in memory only.
        var xml = Xml(); xml.JetpackDB.Lives.NumberOfLives = 0; xml.JetpackDB.Energy.EnergyUnits = 3;
        LockSetting l = null;
        Host.Build(() =>
        {
            l = Kit.Add<LockSetting>("Lock"); l.JetpackXmlManager = xml;
            l.LockIcon = Off("LockIcon"); l.StartButton = Kit.Add<Button>("Start"); l.StartButtonText = Kit.Make("StartText");
            l.ErrorMenuPopup = Off("Error"); l.ErrorMessage = Kit.Add<TMP_Text>("ErrorText");
        });
        // The disk still holds the default 50 energy units, so building the lock did not save the
        // in-memory edits above.
        Assert.Equal(50, Disk(dir).Energy.EnergyUnits);
        Host.RunSeconds(0.3f);
        Assert.True(l.ErrorMenuPopup.activeSelf);
        Assert.False(string.IsNullOrEmpty(l.ErrorMessage.text));
        (bool, bool, bool) State() => (l.StartButton.interactable, l.LockIcon.activeSelf, l.StartButtonText.activeSelf);
        // Without lives the start button is disabled, the lock icon shown and the start text
        // hidden.
        Assert.Equal((false, true, false), State());
        l.ErrorMenuPopup.SetActive(false);
        // Toggling the object runs its enable path again; the popup staying closed shows the
        // warning is given only once.
        l.gameObject.SetActive(false); l.gameObject.SetActive(true);
        Host.RunSeconds(0.3f);
        Assert.False(l.ErrorMenuPopup.activeSelf);
        xml.JetpackDB.Lives.NumberOfLives = 1;
        // Within a second of a life appearing, start unlocks with no other call, so the lock keeps
        // following the lives count while it runs.
        Host.RunSeconds(1f);
        Assert.Equal((true, false, true), State());
    }

    [Fact]
    public void MenuItemsWaitForGradeOneAndTheReadoutsShowTheSave()
    {
        Kit.NewRun();
        var xml = Xml(); xml.JetpackDB.Energy.Plotonium = 42; xml.JetpackDB.Lives.NumberOfLives = 5;
        MenuOrganizer hidden = null, shown = null; WorkshopTrigger w = null; GradeMessage1 g = null;
        // At the default grade 0 a menu item hides itself once built.
        Host.Build(() => { hidden = Kit.Add<MenuOrganizer>("Item"); hidden.JetpackXmlManager = xml; });
        Assert.False(hidden.gameObject.activeSelf);
        xml.JetpackDB.Score.Grade = 1;
        Host.Build(() =>
        {
            shown = Kit.Add<MenuOrganizer>("Item"); shown.JetpackXmlManager = xml;
            w = Kit.Add<WorkshopTrigger>("Workshop"); w.JetpackXmlManager = xml;
            w.GlobalPu = Kit.Add<Text>("Pu"); w.GlobalLives = Kit.Add<Text>("Lives"); w.GlobalGrades = Kit.Add<Text>("Grades");
            g = Kit.Add<GradeMessage1>("Grade"); g.JetpackXmlManager = xml; g.GradeText = Kit.Add<Text>("GradeText");
        });
        Host.RunFrames(1);
        Assert.True(shown.gameObject.activeSelf);
        // Readouts show plutonium as stored, lives out of 7, and the grade in both the workshop
        // and the grade message.
        Assert.Equal(("42", "5/7", "1", "1"), (w.GlobalPu.text, w.GlobalLives.text, w.GlobalGrades.text, g.GradeText.text));
    }
}
