/*
 * Checks menu panels against the save data: the energy shop, prize buttons, spin wheel, free-spin
 * timer, colour picker, sound settings, popup queue and panel animations. Run opens a fresh save
 * folder, adds a JetpackXmlManager whose JetpackDB the tests edit, and clears the static
 * AddedValueFX.Instance. Reload reopens the same folder so a test can see what was written, so Run
 * must come first. Builders such as Shop, Wheel and Timer create panel objects inside Host.Build
 * and wire their fields by hand.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuPanelTests
{
    /// <summary>
    /// Set by Run and read by the builders and Reload. xUnit makes a new instance for each test, so
    /// these never carry over between tests.
    /// </summary>
    JetpackXmlManager jx;
    string dir;

    JetpackDatabase Run()
    {
        dir = Kit.NewRun();
        jx = Kit.Add<JetpackXmlManager>("DB");
        // Clearing the static instance lets the spin and timer tests check that a new one was set.
        AddedValueFX.Instance = null;
        return jx.JetpackDB;
    }

    JetpackDatabase Reload() { Kit.NewRun(dir); return jx.JetpackDB; }

    static T Ui<T>(string n, Transform p = null) where T : Component => Kit.Make(n, p, typeof(RectTransform)).AddComponent<T>();

    static void PlusFX()
    {
        var fx = Kit.Add<AddedValueFX>("AddedValueFX");
        Host.MarkPrefab(fx.FX = Kit.Make("PlusFX"));
    }

    static BlurOptimized Cam()
    {
        var cam = Kit.Make("Camera");
        // The tag lets Camera.main find this camera, and blur starts off so tests can see panels
        // turn it on.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var blur = cam.AddComponent<BlurOptimized>();
        blur.enabled = false;
        return blur;
    }

    static PopupAnim Popup(string n, GameObject manager)
    {
        var p = Ui<PopupAnim>(n);
        p.gameObject.AddComponent<GraphicRaycaster>();
        p.gameObject.AddComponent<AudioSource>();
        (p.MessageBox, p.PopupBackground, p.PopupManager, p.BlurBackground) = (Kit.Make(n + "Box", p.transform, typeof(RectTransform)), Kit.Make(n + "Back"), manager, true);
        return p;
    }

    static GameObject Manager() => Kit.Add<PopupManager>("PopupManager").gameObject;

    EUPurchase Shop(int price)
    {
        EUPurchase shop = null;
        Host.Build(() =>
        {
            Cam();
            var button = Ui<Button>("EUButton");
            shop = Ui<EUPurchase>("EUPurchase", button.transform);
            shop.gameObject.AddComponent<AudioSource>();
            (shop.PriceText, shop.AddedValueText, shop.Confirm) = (Ui<Text>("Price"), Ui<Text>("Added"), Ui<Text>("Confirm"));
            (shop.EUGlobalText, shop.PlotoniumGlobalText, shop.ErrorPopupText) = (Ui<Text>("EU"), Ui<Text>("PU"), Ui<Text>("Error"));
            // The error popup has its own PopupManager and stays hidden until a failed purchase
            // shows it.
            shop.ErrorPopup = Popup("ErrorPopup", Manager());
            shop.ErrorPopup.gameObject.SetActive(false);
            (shop.Price, shop.AddedValue, shop.Again, shop.JetpackXmlManager) = (price, 25, true, jx);
            // Price is the Plotonium cost and AddedValue the energy gained. Clicking the parent
            // button calls Purchase, which Host.Click in the tests relies on.
            button.onClick.AddListener(shop.Purchase);
        });
        return shop;
    }

    [Fact]
    public void EnergyShopSpendsPlotoniumOnTheSecondPressAndSaves()
    {
        var db = Run();
        db.Energy.Plotonium = 30;
        var shop = Shop(30);
        var button = shop.transform.parent.GetComponent<Button>();
        // The first press only asks for confirmation and spends nothing.
        Host.Click(button);
        Assert.True(shop.Confirm.gameObject.activeSelf);
        Assert.Equal(30, db.Energy.Plotonium);
        // The second press spends all 30 Plotonium and adds 25 to the starting 50 energy, showing
        // 75.
        Host.Click(button);
        Assert.Equal(0, db.Energy.Plotonium);
        Assert.Equal("75", shop.EUGlobalText.text);
        // The button is expected to refuse clicks for about two seconds, then come back with its
        // confirmation reset.
        Assert.False(Host.Click(button));
        Host.RunSeconds(2.1f);
        Assert.True(button.interactable);
        Assert.False(shop.Confirm.gameObject.activeSelf);
        db = Reload();
        Assert.Equal((0, 75), (db.Energy.Plotonium, db.Energy.EnergyUnits));
    }

    [Fact]
    public void EnergyShopWithoutEnoughPlotoniumShowsTheErrorPopup()
    {
        var db = Run();
        db.Energy.Plotonium = 29;
        var shop = Shop(30);
        // Two presses get past the confirmation, but 29 is one short of 30, so after 0.4 seconds
        // the error popup shows the LivesError2 text and nothing changes.
        shop.Purchase(); shop.Purchase();
        Host.RunSeconds(0.4f);
        Assert.True(shop.ErrorPopup.gameObject.activeSelf);
        Assert.Equal(SmartLocalization.LanguageManager.Instance.GetTextValue("LivesError2"), shop.ErrorPopupText.text);
        Assert.Equal((29, 50), (db.Energy.Plotonium, db.Energy.EnergyUnits));
    }

    [Fact]
    public void PrizesAreCollectedOnceUntilShownAgain()
    {
        var db = Run();
        EUPrize eu = null; PUPrize pu = null;
        Host.Build(() =>
        {
            eu = Ui<EUPrize>("EUPrize"); (eu.CollectText, eu.AddedValue, eu.JetpackXmlManager) = (Ui<Text>("EUCollect"), 2.9f, jx);
            pu = Ui<PUPrize>("PUPrize"); (pu.CollectText, pu.AddedValue, pu.JetpackXmlManager, pu.PlotoniumGlobalText) = (Ui<Text>("PUCollect"), 1.5f, jx, Ui<Text>("PU"));
            foreach (var g in new[] { eu.gameObject, pu.gameObject }) { g.AddComponent<Button>(); g.AddComponent<AudioSource>(); }
        });
        // Only whole units count: 2.9 adds 2 energy, and 1.5 adds 1 Plotonium, so 10 becomes 11.
        db.Energy.EnergyUnits = 0; db.Energy.Plotonium = 10;
        // Each second call is ignored, and the EU button becomes non-interactable.
        eu.AddPrize(); eu.AddPrize(); pu.AddPrize(); pu.AddPrize();
        Assert.Equal((2, 11), (db.Energy.EnergyUnits, db.Energy.Plotonium));
        Assert.Equal("11", pu.PlotoniumGlobalText.text);
        Assert.False(eu.GetComponent<Button>().interactable);
        // Hiding and showing the prize allows one more collection, so 2 becomes 4.
        eu.gameObject.SetActive(false); eu.gameObject.SetActive(true);
        eu.AddPrize();
        Assert.Equal(4, db.Energy.EnergyUnits);
    }

    SpinSystem Wheel(int spins)
    {
        SpinSystem s = null;
        Host.Build(() =>
        {
            PlusFX();
            s = Ui<SpinSystem>("Pointer");
            s.gameObject.AddComponent<BoxCollider2D>();
            s.AudioSource = s.gameObject.AddComponent<AudioSource>();
            (s.Wheel, s.SpinButton, s.Lock, s.Arrows, s.WinFX) = (Ui<Image>("Wheel").gameObject, Ui<Button>("SpinButton"), Ui<Image>("Lock"), Kit.Make("Arrows"), Kit.Make("WinFX"));
            (s.SpinText, s.PuText, s.LivesText, s.JetpackXmlManager) = (Ui<Text>("Spins"), Ui<Text>("PU"), Ui<Text>("Lives"), jx);
            s.SpinText.gameObject.AddComponent<AudioSource>();
            // A known position lets the spin test check that the plus effect appears on the
            // Plotonium text.
            s.PuText.transform.position = new Vector3(3, 4, 0);
            s.SpinButton.onClick.AddListener(s.Spin);
        });
        // Spins are set before Initialise, and one frame runs so the lock, texts and button show
        // that count.
        jx.JetpackDB.Spins = spins;
        s.Initialise();
        Host.RunFrames(1);
        return s;
    }

    /// <summary>
    /// Makes a tagged object with a collider and triggers it against the pointer, as a wheel
    /// segment passing under it would.
    /// </summary>
    static void Cross(SpinSystem s, string tag)
    {
        var seg = Kit.Make(tag);
        seg.tag = tag;
        seg.AddComponent<BoxCollider2D>();
        Host.TriggerEnter(s.gameObject, seg);
    }

    [Fact]
    public void SpinWheelPaysTheLastSegmentCrossed()
    {
        var db = Run();
        db.Energy.Plotonium = 5;
        var s = Wheel(2);
        // Clicking spends one spin at once, taking 2 to 1, and locks the button while the wheel
        // turns.
        Host.Click(s.SpinButton);
        Assert.Equal(1, db.Spins);
        Assert.False(s.SpinButton.interactable);
        // Only the last segment crossed pays: 5 plus 20 gives 25, not 32.
        Cross(s, "SpinPU7"); Cross(s, "SpinPU20");
        Host.RunSeconds(7.1f);
        Assert.Equal("25", s.PuText.text);
        Assert.Equal(s.PuText.transform.position, AddedValueFX.Instance.transform.position);
        Assert.True(s.SpinButton.interactable);
        // Reloading shows that the spent spin was saved.
        Assert.Equal(1, Reload().Spins);
    }

    [Fact]
    public void SpinWithNoSpinsLeftOnlyPulsesTheCounter()
    {
        var db = Run();
        var s = Wheel(0);
        // With zero spins the lock shows and the wheel is dimmed to half alpha.
        Assert.True(s.Lock.gameObject.activeSelf);
        Assert.Equal(0.5f, s.Wheel.GetComponent<Image>().color.a);
        s.WinFX.SetActive(true);
        // The click starts no spin and hides any win effect.
        Host.Click(s.SpinButton);
        Assert.False(s.Spining);
        Assert.False(s.WinFX.activeSelf);
        // The spin counter is expected to grow to a scale of 0.44 at 0.25 seconds and settle back
        // to 0.4 by 0.55 seconds.
        Host.RunSeconds(0.25f);
        Assert.Equal(0.44f, s.SpinText.transform.localScale.x, 3);
        Host.RunSeconds(0.3f);
        Assert.Equal(0.4f, s.SpinText.transform.localScale.x, 3);
        Assert.Equal(0, db.Spins);
    }

    [Fact]
    public void SpinPrizesAreCappedAndContactsOutsideASpinIgnored()
    {
        var db = Run();
        db.Lives.NumberOfLives = 4;
        var s = Wheel(5);
        // A segment crossed before any spin is ignored, so the next spin, with nothing crossed,
        // pays segment 0: lives stay at 4 and Plotonium reads 7.
        Cross(s, "SpinLife+5");
        Host.Click(s.SpinButton); Host.RunSeconds(7.1f); // nothing crossed: segment 0
        Assert.Equal((4, 7), (db.Lives.NumberOfLives, db.Energy.Plotonium));
        // 5 more lives on top of 4 are capped at 7.
        Host.Click(s.SpinButton); Cross(s, "SpinLife+5"); Host.RunSeconds(7.1f);
        Assert.Equal(7, db.Lives.NumberOfLives);
        db.Spins = 5;
        // The spin spends one of 5, and 4 plus 2 is capped at 5, shown as 5/5.
        Host.Click(s.SpinButton); Cross(s, "Spin+2"); Host.RunSeconds(7.1f);
        Assert.Equal("5/5", s.SpinText.text);
    }

    /// <summary>
    /// Builds the free-spin timer with a 3600-second cycle that adds 2 spins, a limit of 3 video-ad
    /// spins, and white and red for its colour tween.
    /// </summary>
    SpinGenerator Timer()
    {
        SpinGenerator g = null;
        Host.Build(() =>
        {
            PlusFX();
            g = Ui<SpinGenerator>("SpinTimer");
            (g.SpinsText, g.VideoAdsSpinsText, g.RemainingTimeText) = (Ui<TMP_Text>("Spins"), Ui<TMP_Text>("VideoSpins"), Ui<TMP_Text>("Remaining"));
            (g.FillAmount, g.Container, g.JetpackXmlManager) = (Ui<Image>("Fill"), Ui<Image>("Container").gameObject, jx);
            (g.OnCycleTime, g.SpinAddValue, g.MaxVideoAdsSpins, g.InitColor, g.TweenColor) = (3600, 2, 3, Color.white, Color.red);
        });
        return g;
    }

    [Fact]
    public void FreeSpinsTimerAddsSpinsUpToFiveWhenTheCycleEnds()
    {
        var db = Run();
        db.Spins = 4;
        // A start time 3601 seconds ago means a full cycle has passed when the timer first
        // updates.
        db.Dates.SpinsInitialeTime = DateTime.Now.AddSeconds(-3601);
        var g = Timer();
        Host.RunFrames(1);
        // 4 plus 2 is capped at 5, the cycle start is stamped again, the plus effect is spawned,
        // and both counts are saved.
        Assert.Equal(("5/5", "3/5"), (g.SpinsText.text, g.VideoAdsSpinsText.text));
        Assert.True((DateTime.Now - db.Dates.SpinsInitialeTime).TotalSeconds < 5);
        Assert.NotNull(AddedValueFX.Instance);
        db = Reload();
        Assert.Equal((5, 3), (db.Spins, db.Settings.SpinVideoAdsLeft));
    }

    [Fact]
    public void FreeSpinsTimerFirstShownOnlyStampsTheStartThenCountsDown()
    {
        var db = Run();
        var g = Timer();
        Host.RunSeconds(1.5f);
        // A save with no start time gets one stamped on first show, and no remaining time is
        // shown.
        Assert.NotEqual(DateTime.MinValue, db.Dates.SpinsInitialeTime);
        Assert.Equal("", g.RemainingTimeText.text);
        // Shown again, the timer counts down from the stamped start within the one-hour cycle and
        // adds no spins.
        g.gameObject.SetActive(false); g.gameObject.SetActive(true);
        Host.RunFrames(1);
        Assert.Equal("00:59:59", g.RemainingTimeText.text);
        Assert.Equal(0, db.Spins);
    }

    [Fact]
    public void ColoursUnlockByGradeAndTheSavedOneIsApplied()
    {
        var db = Run();
        // Grade 2 with saved colour 1 should apply that entry's colours, 0.2 red and 0.2 green.
        db.Score.Grade = 2;
        PlayerPrefs.SetInt("SavedColor", 1);
        ColorManager cm = null;
        Host.Build(() =>
        {
            cm = Kit.Add<ColorManager>("ColorManager");
            (cm.JetpackXmlManager, cm.MainMat, cm.SecondaryMat) = (jx, new Material((Shader)null), new Material((Shader)null));
            // Three colour buttons require grades 0, 2 and 3, and each has a scarf, a grade
            // message and a select marker.
            foreach (int grade in new[] { 0, 2, 3 })
            {
                var b = Ui<Button>("Color" + grade);
                Ui<TMP_Text>("GradeMessage", Kit.Make("GradeScarf", b.transform).transform);
                Kit.Make("Select", b.transform);
                cm.Colors.Add(new Colors { ColorButtons = b, RequiredGrade = grade, MainColor = new Color(0.1f * grade, 0, 0), SecondaryColor = new Color(0, 0.1f * grade, 0) });
            }
        });
        Host.RunFrames(1);
        Assert.Equal((new Color(0.2f, 0, 0), new Color(0, 0.2f, 0)), (cm.MainMat.color, cm.SecondaryMat.color));
        Assert.True(cm.Colors[1].ColorButtons.interactable);
        var locked = cm.Colors[2];
        // The grade 3 entry stays locked: its scarf shows the required grade and its select marker
        // is hidden.
        Assert.False(locked.ColorButtons.interactable);
        Assert.Equal((true, false, "3"), (locked.GradeScarf.activeSelf, locked.SelectText.activeSelf, locked.GradeMessage.text));
        // Choosing entry 0 applies black and saves index 0 in PlayerPrefs.
        cm.ChangeColor(0);
        Assert.Equal(new Color(0, 0, 0), cm.MainMat.color);
        Assert.Equal(0, PlayerPrefs.GetInt("SavedColor"));
    }

    /// <summary>
    /// Sets the static sound and music flags before creating a SoundManager, giving it new
    /// snapshots and music objects to compare against.
    /// </summary>
    static SoundManager Sound(bool sound, bool music)
    {
        (SoundManager.IsSound, SoundManager.IsMusic) = (sound, music);
        var sm = Kit.Add<SoundManager>("SoundManager");
        (sm.UiShot, sm.InGameSnapshot, sm.MuteSnapshot, sm.MusicOn, sm.MusicOff) = (new AudioMixerSnapshot(), new AudioMixerSnapshot(), new AudioMixerSnapshot(), new AudioMixerSnapshot(), new AudioMixerSnapshot());
        (sm.UIMusic, sm.InGameMusic) = (Kit.Make("UIMusic"), Kit.Make("InGameMusic"));
        return sm;
    }

    [Fact]
    public void SoundTogglesAreInvertedAndSoundOffMutesTheMusicToo()
    {
        Run();
        SoundManager sm = null; SoundControl sc = null;
        Host.Build(() =>
        {
            sm = Sound(true, false);
            sc = Kit.Add<SoundControl>("SoundControl");
            (sc.SoundManager, sc.NormalColor, sc.DisableColor, sc.SoundToggle, sc.MusicToggle) = (sm, Color.white, Color.grey, Ui<Toggle>("Sound"), Ui<Toggle>("Music"));
            (sc.SoundToggleText, sc.MusicToggleText) = (Ui<TMP_Text>("SoundText"), Ui<TMP_Text>("MusicText"));
        });
        Host.RunFrames(1);
        // The toggles show the opposite of the flags: with sound on its toggle is off, and with
        // music off its toggle is on, with grey text.
        Assert.Equal((false, true), (sc.SoundToggle.isOn, sc.MusicToggle.isOn));
        Assert.Equal((Color.white, Color.grey), (sc.SoundToggleText.color, sc.MusicToggleText.color));
        Assert.Same(sm.MusicOff, AudioMixerSnapshot.Last);
        // Turning the sound toggle on means sound off: CheckSound mutes, clears IsSound and greys
        // the text.
        sc.SoundToggle.isOn = true;
        sc.CheckSound();
        Assert.Same(sm.MuteSnapshot, AudioMixerSnapshot.Last);
        Assert.False(SoundManager.IsSound);
        Assert.Equal(Color.grey, sc.SoundToggleText.color);
        // The flags are static, so they are restored for later tests.
        SoundManager.IsSound = SoundManager.IsMusic = true;
    }

    [Fact]
    public void OutsideTheMenuSoundManagerPlaysTheInGameMixAndKeepsAMuteOrMusicOff()
    {
        Run();
        // For each flag pair, UIMusic stays active only with sound off. Mute takes precedence over
        // music on or music off in the snapshot applied.
        foreach (var (sound, music) in new[] { (true, true), (true, false), (false, false) })
        {
            SoundManager sm = null;
            Host.Build(() => sm = Sound(sound, music));
            Host.RunFrames(1);
            Assert.Equal((sound, music, !sound), (SoundManager.IsSound, SoundManager.IsMusic, sm.UIMusic.activeSelf));
            Assert.Same(!sound ? sm.MuteSnapshot : music ? sm.MusicOn : sm.MusicOff, AudioMixerSnapshot.Last);
        }
        // Muted in the menu's settings, the mute survives pause, resume, the score screen and Home.
        SoundManager.IsSound = SoundManager.IsMusic = true;
        // After sound is switched off in the main menu settings, the mute snapshot must still be
        // the last one after a level's pause, resume and finish.
        MenuSaveTests.Menu();
        Host.Click(GameObject.Find("SettingsButton").GetComponent<Button>());
        UnityEngine.Object.FindObjectOfType<SoundControl>().SoundToggle.isOn = true;
        var l = Lv.Play();
        var muted = UnityEngine.Object.FindObjectOfType<SoundManager>().MuteSnapshot;
        Host.Click(l.St.InGameUI.transform.Find("Pause").GetComponent<Button>());
        Host.Click(l.St.PauseMenu.transform.Find("Resume").GetComponent<Button>());
        var finish = UnityEngine.Object.FindObjectOfType<Finish>(); var score = finish.ScoreMenu;
        Host.TriggerEnter(finish.gameObject, l.Body);
        Host.RunSeconds(1);
        Assert.True(score.activeSelf);
        Assert.Same(muted, AudioMixerSnapshot.Last);
        Host.Click(score.transform.Find("Home").GetComponent<Button>());
        // Waits up to 250 frames for MainMenu to become the active scene.
        for (int i = 0; i < 250 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "MainMenu"; i++) Host.RunFrames(1);
        UnityEngine.Object.FindObjectOfType<LoadingManager>().CanLoadGame();
        Host.RunSeconds(1.1f);
        Host.Click(GameObject.Find("SettingsButton").GetComponent<Button>());
        Host.RunFrames(1);
        var sc = UnityEngine.Object.FindObjectOfType<SoundControl>();
        // Back in the menu, the sound toggle still reads on, meaning muted, with the disabled
        // colour.
        Assert.Equal((false, true, sc.DisableColor), (SoundManager.IsSound, sc.SoundToggle.isOn, sc.SoundToggleText.color));
        Assert.Same(sc.SoundManager.MuteSnapshot, AudioMixerSnapshot.Last);
        SoundManager.IsSound = SoundManager.IsMusic = true;
    }

    [Fact]
    public void TwoPopupsAskedAtOnceAppearOneAfterTheOther()
    {
        Run();
        PopupAnim a = null, b = null; BlurOptimized blur = null;
        Host.Build(() => { blur = Cam(); var m = Manager(); a = Popup("A", m); b = Popup("B", m); });
        // After 0.4 seconds the first popup is fully shown with its raycaster, background and blur
        // on, while the second waits at zero scale.
        Host.RunSeconds(0.4f);
        Assert.Equal(Vector3.one, a.MessageBox.transform.localScale);
        Assert.True(a.GetComponent<GraphicRaycaster>().enabled);
        Assert.True(a.PopupBackground.activeSelf && blur.enabled);
        Assert.Equal(Vector3.zero, b.MessageBox.transform.localScale);
        // Closing the first popup lets the second one appear within 0.7 seconds.
        a.Disappear();
        Host.RunSeconds(0.7f);
        Assert.False(a.gameObject.activeSelf);
        Assert.Equal(Vector3.one, b.MessageBox.transform.localScale);
    }

    [Fact]
    public void AWaitingPopupClosedBeforeItsTurnIsSkipped()
    {
        Run();
        PopupAnim a = null, b = null, c = null;
        Host.Build(() => { Cam(); var m = Manager(); a = Popup("A", m); b = Popup("B", m); c = Popup("C", m); });
        // B is hidden while waiting, so after A closes, C comes next.
        b.gameObject.SetActive(false);
        a.Disappear();
        Host.RunSeconds(0.7f);
        Assert.Equal(Vector3.one, c.MessageBox.transform.localScale);
        // When B is shown again later, it is expected to stay at zero scale.
        b.gameObject.SetActive(true);
        Host.RunSeconds(0.4f);
        Assert.Equal(Vector3.zero, b.MessageBox.transform.localScale);
    }

    [Fact]
    public void PanelsAnimateInAndOutAndResetForTheNextShow()
    {
        Run();
        UiAnimation ui = null; FXWindows fx = null; MessageBoxAnim box = null; BlurOptimized blur = null;
        Host.Build(() =>
        {
            blur = Cam();
            ui = Ui<UiAnimation>("Panel"); ui.gameObject.AddComponent<GraphicRaycaster>(); ui.BlurBackground = true;
            fx = Ui<FXWindows>("FXWindow");
            (fx.IsOpenWindow, fx.FXGameObject, fx.FXBackground) = (true, Ui<Image>("Window").gameObject, Ui<Image>("Back").gameObject);
            box = Ui<MessageBoxAnim>("MessageBox");
        });
        var ray = ui.GetComponent<GraphicRaycaster>();
        // The panel turns on its raycaster and blur as soon as it is built, and the message box
        // starts at zero scale.
        Assert.True(ray.enabled && blur.enabled);
        Assert.Equal(Vector3.zero, box.transform.localScale);
        Host.RunSeconds(0.1f);
        // The FX window is mid-animation at 0.1 seconds. By 0.25 seconds it has hidden itself,
        // with its scale and both alphas back at 1 for the next show.
        Assert.InRange(fx.FXGameObject.transform.localScale.y, 0.01f, 0.99f);
        Host.RunSeconds(0.15f);
        Assert.False(fx.gameObject.activeSelf);
        Assert.Equal(Vector3.one, fx.FXGameObject.transform.localScale);
        Assert.Equal((1, 1), (fx.FXGameObject.GetComponent<Image>().color.a, fx.FXBackground.GetComponent<Image>().color.a));
        Host.RunSeconds(1);
        Assert.Equal(Vector3.one, box.transform.localScale);
        // Disappear shrinks the box to zero but leaves it active.
        box.Disappear();
        Host.RunSeconds(1);
        Assert.Equal(Vector3.zero, box.transform.localScale);
        Assert.True(box.gameObject.activeSelf);
        // UiAnimation's Disappear deactivates the panel at once and turns the raycaster and blur
        // off.
        ui.Disappear();
        Assert.False(ui.gameObject.activeSelf || ray.enabled || blur.enabled);
    }
}
