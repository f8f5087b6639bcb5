/*
 * Covers the menu's language picker, world selection, and the jetpack and lives shops. Helpers
 * build each component by hand under Host.Build, wiring its fields to minimal objects, while Menu
 * and Disk from the save tests give full scene runs and read the saved file. NewRun also switches
 * the shared LanguageManager back to English and registers empty Tutorial and World1-2 scenes, so
 * scene loads can be checked by name alone. Shop results are checked three ways: the on-screen
 * texts, the static TransmetedInfo values handed to the game, and the saved JetpackDB.xml.
 */
using System;
using System.IO;
using System.Linq;
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static MenuSaveTests;

public class MenuShopTests
{
    // A new app starts in English; levels are empty here.
    static string NewRun(string dir = null)
    {
        dir = Kit.NewRun(dir);
        LanguageManager.Instance.ChangeLanguage("en");
        // Registers the two target scenes as empty so loading them succeeds and only the active
        // scene name matters.
        foreach (var s in new[] { "Tutorial", "World1-2" }) Host.RegisterScene(s, () => { });
        return dir;
    }
    /// <summary>
    /// One frame lets a scene load complete before its name is read.
    /// </summary>
    static string Scene() { Host.RunFrames(1); return SceneManager.GetActiveScene().name; }
    /// <summary>
    /// Takes the text after the 6-character prefix "Clear=" from the language's resource file, so
    /// tests compare against the file itself and not a copied string.
    /// </summary>
    static string Clear(string code) =>
        File.ReadLines(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", code + ".txt")).First(l => l.StartsWith("Clear=")).Substring(6);
    static TMP_Text Tmp(string name, Transform parent = null) { var t = Kit.Add<TMP_Text>(name, parent); t.gameObject.AddComponent<FixTMPTextJS>(); return t; }

    /// <summary>
    /// An inactive error popup with the camera, raycaster, audio source and child boxes it uses;
    /// the shops activate it when they refuse a purchase.
    /// </summary>
    static PopupAnim Popup()
    {
        Kit.Add<Camera>("Main Camera").tag = "MainCamera";
        var a = Kit.Add<PopupAnim>("ErrorPopup");
        a.gameObject.AddComponent<GraphicRaycaster>(); a.gameObject.AddComponent<AudioSource>();
        (a.PopupManager, a.MessageBox, a.PopupBackground) = (Kit.Add<PopupManager>("Popups").gameObject, Kit.Make("Box", a.transform, typeof(RectTransform)), Kit.Make("Bg", a.transform));
        a.gameObject.SetActive(false);
        return a;
    }

    static ChangeLanguage Languages(JetpackXmlManager xml)
    {
        ChangeLanguage c = null;
        Host.Build(() =>
        {
            c = Kit.Add<ChangeLanguage>("Languages"); c.JetpackXmlManager = xml; c.SelectColor = Color.yellow;
            // Fills every public Button and TMP_Text field of ChangeLanguage by reflection, naming
            // each object after its field, so every language button is wired without listing them
            // here.
            foreach (var f in typeof(ChangeLanguage).GetFields())
                if (f.FieldType == typeof(Button)) f.SetValue(c, Kit.Add<Button>(f.Name, c.transform));
                else if (f.FieldType == typeof(TMP_Text)) f.SetValue(c, Tmp(f.Name, c.transform));
        });
        return c;
    }

    // All clear: CheckWeather sends "Clear" to a one-slot InfoBox.
    static Broadcast Weather()
    {
        Broadcast b = null;
        Host.Build(() =>
        {
            // The weather and control components sit on an inactive object, so they can be
            // referenced but never run.
            var off = Kit.Make("Off"); off.SetActive(false);
            b = Kit.Add<Broadcast>("Broadcast");
            (b.Rain, b.Lightening, b.Fog) = (off.AddComponent<Rain>(), off.AddComponent<ThunderSystem>(), off.AddComponent<FogEffect>());
            var box = b.InfoBox = Kit.Add<InfoBox>("InfoBox");
            box.ControlSystem = off.AddComponent<ControlSystem>();
            var slot = Tmp("Slot", box.transform).gameObject;
            // The single slot is a TMP text with an Image child; InfoBoxText and InfoBoxRect start
            // with one empty entry and the tests later read InfoBoxText[0], so the box is expected
            // to fill them from the slot.
            Kit.Make("Image", slot.transform, typeof(RectTransform)).AddComponent<Image>();
            (box.hi, box.InfoBoxText, box.InfoBoxRect) = (new[] { slot }, new TMP_Text[1], new RectTransform[1]);
        });
        // One frame lets the broadcast and box finish starting before CheckWeather is called.
        Host.RunFrames(1);
        return b;
    }

    [Fact]
    public void Language_FrenchIsSavedRestoredAndUsedByTheInfoBox()
    {
        string dir = NewRun();
        Menu();
        // Click returns whether the button could be pressed; French is saved as language code 2.
        Assert.True(Host.Click(UnityEngine.Object.FindObjectOfType<ChangeLanguage>().FrenshButton));
        Assert.Equal(2, Disk(dir).Settings.Language);
        // Relaunch: the saved French choice must come back without touching the picker, as the
        // shop's confirm text shows.
        NewRun(dir);
        Menu();
        Host.Click(GameObject.Find("WorkshopButton").GetComponent<Button>());
        var shop = UnityEngine.Object.FindObjectOfType<JetpackPurchase>();
        shop.Purchase(1);
        Assert.Equal("Confirmer ?", shop.Jetpacks[1].ConfirmText.text);
        var lang = UnityEngine.Object.FindObjectOfType<ChangeLanguage>();
        var w = Weather();
        w.CheckWeather();
        var slot = w.InfoBox.InfoBoxText[0];
        // The weather report is in French, taken from the saved setting.
        Assert.Equal("Météo : ciel dégagé.", slot.text);
        // Waiting 4.1 seconds before the next report lets the single slot take it, as the changed
        // slot text below shows.
        Host.RunSeconds(4.1f);
        lang.English();
        // English is saved as code 0.
        Assert.Equal(0, Disk(dir).Settings.Language);
        w.CheckWeather();
        Assert.Equal("Weather report: clear skies.", slot.text);
    }

    [Fact]
    public void EachLanguageHandlerSwitchesAndSavesItsCode()
    {
        string dir = NewRun();
        var c = Languages(Xml());
        // Each handler is paired with its language code, and its index in the array is also the
        // number saved.
        var handlers = new (Action, string)[] { (c.English, "en"), (c.Arabic, "ar-SA"), (c.Frensh, "fr"), (c.Spanish, "es"), (c.Chinese, "zh-CN"), (c.Portuguese, "pt"), (c.Russian, "ru") };
        var buttons = new[] { c.EnglishButton, c.ArabicButton, c.FrenshButton, c.SpanichButton, c.ChineseButton, c.PortugueseButton, c.RussianButton };
        // Runs from Russian (6) down to English (0), so the first switch already differs from the
        // English that NewRun set.
        for (int code = 6; code >= 0; code--)
        {
            handlers[code].Item1();
            Assert.Equal(code, Disk(dir).Settings.Language);
            Assert.Equal(Clear(handlers[code].Item2), LanguageManager.Instance.GetTextValue("Clear"));
            // Only the current language's button is disabled; after Arabic, for example, the set
            // of non-interactable indexes is exactly {1}.
            Assert.Equal(new[] { code }, Enumerable.Range(0, 7).Where(i => !buttons[i].interactable));
        }
    }

    static WorldManager Worlds(JetpackXmlManager xml, params int[] required)
    {
        WorldManager w = null;
        Host.Build(() =>
        {
            w = Kit.Add<WorldManager>("Worlds"); w.JetpackXmlManager = xml; (w.ConfirmColor, w.UnconfirmColor) = (Color.yellow, Color.gray);
            (w.TiltButton, w.JoystickButton) = (Kit.Add<Image>("Tilt", w.transform), Kit.Add<Image>("Joystick", w.transform));
            // Adds one world button per required score.
            foreach (int r in required) w.Worlds.Add(new Worlds { World = Kit.Add<Button>("World", w.transform), RequiredScore = r });
        });
        return w;
    }

    [Fact]
    public void Worlds_UnlocksKeepsControlsAndSendsAFirstRunToTheTutorial()
    {
        string dir = NewRun();
        // Best altitude 30 against required scores 0, 30 and 31: a score equal to the requirement
        // unlocks, so only the third stays locked.
        var xml = Xml(); xml.JetpackDB.Score.BestAltitude = 30; xml.JetpackDB.Settings.NumberOfPlays = 1;
        Static.IsTilt = true;
        var w = Worlds(xml, 0, 30, 31);
        Assert.Equal(new[] { true, true, false }, w.Worlds.Select(x => x.World.interactable));
        // Building the world list overrides the IsTilt set just before it: on a new save, joystick
        // is selected.
        Assert.Equal((false, w.UnconfirmColor, w.ConfirmColor), (Static.IsTilt, w.TiltButton.color, w.JoystickButton.color));
        w.Control(1);
        Assert.Equal((true, w.ConfirmColor, w.UnconfirmColor), (Static.IsTilt, w.TiltButton.color, w.JoystickButton.color));
        // With only one play so far, loading any world sends the player to the Tutorial.
        w.LoadScene("World1-2");
        Assert.Equal("Tutorial", Scene());
        NewRun(dir);
        // IsTilt is cleared before the relaunch, so tilt coming back shows that the choice made
        // with Control(1) was kept across runs.
        Static.IsTilt = false;
        // The play count is raised to 2 after building but before LoadScene, so the load goes to
        // the named world.
        w = Worlds(Xml(), 0); w.JetpackXmlManager.JetpackDB.Settings.NumberOfPlays = 2;
        Assert.Equal((true, w.ConfirmColor), (Static.IsTilt, w.TiltButton.color));
        w.LoadScene("World1-2");
        Assert.Equal("World1-2", Scene());
    }

    /// <summary>
    /// Three jetpacks, each with price 100·i, grade needed i and stats from i; jetpack 2 costs 200,
    /// needs grade 2, and has handling 3, boost 4 and tank 52.
    /// </summary>
    internal static JetpackPurchase Shop(JetpackXmlManager xml)
    {
        JetpackPurchase p = null;
        Host.Build(() =>
        {
            p = Kit.Add<JetpackPurchase>("Jetpacks"); p.JetpackXmlManager = xml;
            var info = p.TransmetedInfo = Kit.Add<TransmetedInfo>("Info");
            (info.JetpackXmlManager, info.JetpackPurchase) = (xml, p);
            p.JetpackHolder = Kit.Make("JetpackHolder", p.transform);
            (p.HandlingFill, p.BoostSpeedFill, p.TankSizeFill) = (Kit.Add<Image>("H", p.transform), Kit.Add<Image>("B", p.transform), Kit.Add<Image>("T", p.transform));
            (p.Unlock, p.Use, p.MyAudioSource) = (AudioClip.Create("U", 9, 1, 9, false), AudioClip.Create("E", 9, 1, 9, false), p.gameObject.AddComponent<AudioSource>());
            p.PlotoniumGlobalText = Kit.Add<Text>("Pu");
            p.ErrorPopup = Popup(); p.ErrorPopupText = Tmp("Message", p.ErrorPopup.MessageBox.transform);
            for (int i = 0; i < 3; i++)
            {
                var b = Kit.Add<Button>("Jetpack" + i, p.transform);
                // The GradeScarf child with its text is where a grade lock is shown.
                Tmp("Text", Kit.Make("GradeScarf", b.transform).transform);
                // Each mesh is marked as a prefab, so equipping puts a clone under the holder.
                var mesh = Kit.Make("Mesh" + i); Host.MarkPrefab(mesh);
                p.Jetpacks.Add(new Jetpacks { Price = 100 * i, GradeNeeded = i, Handling = 1 + i, BoostSpeed = 2 + i, TankSize = 50 + i, MyButton = b,
                    PriceText = Kit.Add<Text>("Price", b.transform), ConfirmText = Tmp("Confirm", b.transform), Mesh = mesh });
            }
        });
        return p;
    }

    [Fact]
    public void JetpackShop_SecondTapBuysEquipsAndSaves()
    {
        string dir = NewRun();
        var xml = Xml(); xml.JetpackDB.Energy.Plotonium = 250;
        var shop = Shop(xml);
        // On lays out the prices; jetpack 2 shows 200 with no confirm text yet.
        shop.On();
        var j = shop.Jetpacks[2];
        Assert.Equal(("200", true, false), (j.PriceText.text, j.PriceText.gameObject.activeSelf, j.ConfirmText.gameObject.activeSelf));
        // The first tap only asks to confirm; nothing is bought.
        shop.Purchase(2);
        Assert.Equal(("Confirm?", false), (j.ConfirmText.text, j.PriceText.gameObject.activeSelf));
        Assert.False(xml.JetpackDB.list[2].PurchaseStat);
        // The second tap buys: 250 - 200 leaves 50, saved with ownership and jetpack 2 in use.
        shop.Purchase(2);
        Host.RunFrames(1);
        var db = Disk(dir);
        Assert.Equal((true, 50, 2), (db.list[2].PurchaseStat, db.Energy.Plotonium, db.InUse));
        Assert.Equal("50", shop.PlotoniumGlobalText.text);
        Assert.True(shop.MyAudioSource.clip == shop.Unlock && shop.MyAudioSource.isPlaying);
        Assert.Equal(("Equipped", "Use"), (j.ConfirmText.text, shop.Jetpacks[0].ConfirmText.text));
        // The equipped jetpack's stats are published to TransmetedInfo: 3, 4 and 52 for jetpack 2.
        Assert.Equal((3f, 4f, 52f), (TransmetedInfo.Handling, TransmetedInfo.BoostSpeed, TransmetedInfo.TankSize));
        var h = shop.JetpackHolder.transform;
        // After the frame the holder has a single clone of mesh 2.
        Assert.Equal((1, "Mesh2(Clone)"), (h.childCount, h.GetChild(0).name));
    }

    [Fact]
    public void JetpackInUseGoesToTransmetedInfoGradeLocksEquipOwnedAndNotEnoughError()
    {
        string dir = NewRun();
        var xml = Xml(); var db = xml.JetpackDB;
        (db.list[1].PurchaseStat, db.InUse, db.Energy.Plotonium, db.Score.Grade) = (true, 1, 150, 1);
        var shop = Shop(xml);
        // Built with jetpack 1 in use, TransmetedInfo already carries its mesh and stats (2, 3,
        // 51) without any tap.
        Assert.Equal((shop.Jetpacks[1].Mesh, 2f, 3f, 51f), (TransmetedInfo.JetpackMesh, TransmetedInfo.Handling, TransmetedInfo.BoostSpeed, TransmetedInfo.TankSize));
        // At grade 1, jetpacks needing grade 0 or 1 are usable; jetpack 2 is locked and shows its
        // needed grade on the scarf.
        shop.CheckGrade();
        Assert.Equal(new[] { true, true, false }, shop.Jetpacks.Select(j => j.MyButton.interactable));
        Assert.Equal(new[] { false, false, true }, shop.Jetpacks.Select(j => j.GradeScarf.activeSelf));
        Assert.Equal("2", shop.Jetpacks[2].GradeScarfText.text);
        shop.On();
        // An owned jetpack equips on a single tap, plays the Use clip and is saved as in use.
        shop.Purchase(0);
        Assert.Equal(0, Disk(dir).InUse);
        Assert.Same(shop.Use, shop.MyAudioSource.clip);
        // Two taps on a price of 200 with 150 held: the error popup shows and nothing is spent or
        // saved.
        shop.Purchase(2); shop.Purchase(2);
        Assert.Equal((true, "Not enough plutonium!"), (shop.ErrorPopup.gameObject.activeSelf, shop.ErrorPopupText.text));
        db = Disk(dir);
        Assert.Equal((false, 150, 0), (db.list[2].PurchaseStat, db.Energy.Plotonium, db.InUse));
        Host.RunFrames(1);
        // After a frame, TransmetedInfo and the holder both show jetpack 0 as equipped.
        Assert.Equal((shop.Jetpacks[0].Mesh, 1f, 50f), (TransmetedInfo.JetpackMesh, TransmetedInfo.Handling, TransmetedInfo.TankSize));
        Assert.Equal(("Equipped", "Mesh0(Clone)"), (shop.Jetpacks[0].ConfirmText.text, shop.JetpackHolder.transform.GetChild(0).name));
        shop.TransmetedInfo.LoadTutorial();
        Assert.Equal("Tutorial", Scene());
    }

    /// <summary>
    /// Sets lives and plutonium in memory, then builds one offer of value lives for price plutonium
    /// under its own button, plus the AddedValueFX whose FX prefab is cloned on purchase.
    /// </summary>
    static PurchaseLives Lives(JetpackXmlManager xml, int lives, int plutonium, int price, int value)
    {
        (xml.JetpackDB.Lives.NumberOfLives, xml.JetpackDB.Energy.Plotonium) = (lives, plutonium);
        PurchaseLives p = null;
        Host.Build(() =>
        {
            var fx = Kit.Add<AddedValueFX>("AddedValueFX"); fx.FX = Kit.Make("PlusFX"); Host.MarkPrefab(fx.FX);
            var b = Kit.Add<Button>("Lives" + value);
            p = Kit.Add<PurchaseLives>("Offer", b.transform);
            (p.JetpackXmlManager, p.Price, p.Value, p.Confirm) = (xml, price, value, Tmp("Confirm", b.transform));
            (p.PriceText, p.ValueText, p.LivesCount, p.PlotoniumGlobalText) = (Kit.Add<Text>("Price", b.transform), Kit.Add<Text>("Value", b.transform), Kit.Add<Text>("Lives"), Kit.Add<Text>("Pu"));
            p.ErrorPopup = Popup(); p.ErrorPopupText = Tmp("Message", p.ErrorPopup.MessageBox.transform);
        });
        Host.RunFrames(1);
        return p;
    }

    [Fact]
    public void LivesShop_SecondTapBuysSavesAndAgainReopens()
    {
        string dir = NewRun();
        // 4 lives and 30 plutonium, with an offer of 2 lives for 20.
        var p = Lives(Xml(), 4, 30, 20, 2);
        // Again makes the offer reopen after a purchase.
        p.Again = true;
        var button = p.transform.parent.GetComponent<Button>();
        p.Purchase();
        Assert.Equal(("Confirm?", false), (p.Confirm.text, p.PriceText.gameObject.activeSelf));
        Assert.Equal(4, p.JetpackXmlManager.JetpackDB.Lives.NumberOfLives);
        p.Purchase();
        // Second tap: 4 + 2 = 6 lives shown as 6/7, 30 - 20 = 10 plutonium left, and the button
        // locked while the purchase finishes.
        Assert.Equal(("6/7", "10", "Done!", false), (p.LivesCount.text, p.PlotoniumGlobalText.text, p.Confirm.text, button.interactable));
        // AddedValueFX.Instance is the clone of the FX prefab.
        Assert.Equal("PlusFX(Clone)", AddedValueFX.Instance.name);
        // Half a second later the save holds the new values and, with Again set, the button and
        // price come back.
        Host.RunSeconds(0.5f);
        var db = Disk(dir);
        Assert.Equal((6, 10), (db.Lives.NumberOfLives, db.Energy.Plotonium));
        Assert.Equal((true, true, false), (button.interactable, p.PriceText.gameObject.activeSelf, p.Confirm.gameObject.activeSelf));
    }

    [Fact]
    public void LivesConfirmResetsAfterThreeSecondsAndRefusesAShortPurseOrAnEighthLife()
    {
        string dir = NewRun();
        // 6 lives and 10 plutonium, with an offer of 2 lives for 20.
        var p = Lives(Xml(), 6, 10, 20, 2);
        var db = p.JetpackXmlManager.JetpackDB;
        p.Purchase();
        // An unanswered confirm returns to the price after three seconds: still up at 2.9 s, gone
        // by 3.1 s.
        Host.RunSeconds(2.9f);
        Assert.True(p.Confirm.gameObject.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.Equal((false, true), (p.Confirm.gameObject.activeSelf, p.PriceText.gameObject.activeSelf));
        // A fresh tap asks to confirm again without any error yet.
        p.Purchase();
        Host.RunSeconds(2f);
        Assert.False(p.ErrorPopup.gameObject.activeSelf);
        p.Purchase();
        Host.RunSeconds(2f);
        // The second tap cancelled the pending reset.
        Assert.True(p.Confirm.gameObject.activeSelf && p.ErrorPopup.gameObject.activeSelf);
        // 10 plutonium can't pay a price of 20.
        Assert.Equal("Not enough plutonium!", p.ErrorPopupText.text);
        // The refusal took nothing.
        Assert.Equal((6, 10), (db.Lives.NumberOfLives, db.Energy.Plotonium));
        db.Energy.Plotonium = 50;
        // With 50 plutonium the price is met, but 6 + 2 = 8 lives would pass the cap of 7.
        p.Purchase();
        Assert.Equal("You can't have more than 7 lives!", p.ErrorPopupText.text);
        // The 50 set only in memory is on disk with lives still 6, so the save is written even
        // though the purchase was refused.
        db = Disk(dir);
        Assert.Equal((6, 50), (db.Lives.NumberOfLives, db.Energy.Plotonium));
    }
}
