// The "MainMenu" scene built in code as the Unity scene holds it: the game's own components, fields set, buttons wired.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Scenes;

/// <summary>
/// Builds the main menu. Build creates each component, sets its fields and wires its buttons, and
/// the small helpers below make every object, giving objects with a parent a RectTransform and
/// images the blank art.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Gold marks selected and confirmed items; Grey marks unconfirmed and disabled ones.
    /// </summary>
    static readonly Color Gold = new Color(1f, 0.8f, 0.2f), Grey = new Color(0.5f, 0.5f, 0.5f);

    public static void Build()
    {
        // The camera is tagged MainCamera and carries a disabled blur.
        var cam = Add<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.gameObject.AddComponent<BlurOptimized>().enabled = false;
        // QuitGame sits on the same object as the save manager and gets a link to it.
        var xml = Add<JetpackXmlManager>("JetpackXmlManager");
        var quit = xml.gameObject.AddComponent<QuitGame>();
        quit.JetpackXmlManager = xml;
        // Enabled when the menu opens, so the saved language applies at each start; its buttons are in the language popup.
        var lang = Add<ChangeLanguage>("Languages");
        // Only the object is kept; it is handed to every popup as its PopupManager.
        var popups = Add<PopupManager>("PopupManager").gameObject;
        var fx = Add<AddedValueFX>("AddedValueFX");
        // The image template gets AutoDisable and becomes the prefab the effect uses.
        var fxPrefab = Img("AddedValueFX");
        fxPrefab.gameObject.AddComponent<AutoDisable>();
        fx.FX = Prefab(fxPrefab.gameObject);

        // The same snapshot and music names as in the level scenes.
        var sound = Add<SoundManager>("SoundManager");
        (sound.UiShot, sound.InGameSnapshot, sound.MuteSnapshot) = (Snap("Ui"), Snap("InGame"), Snap("Mute"));
        (sound.MusicOn, sound.MusicOff) = (Snap("MusicOn"), Snap("MusicOff"));
        sound.UIMusic = Music("UIMusic", sound.transform);
        sound.InGameMusic = Music("InGameMusic", sound.transform);

        // The logo screen shows first; the end of its animation calls LoadingManager.CanLoadGame.
        var canvas = Go("Canvas").transform;
        // The main menu starts inactive and is handed to the LoadingManager.
        var menu = Go("MainMenu", canvas, false);
        var loading = Add<LoadingManager>("Loading", canvas);
        loading.MainMenu = menu;
        // The logo and the icon start fully transparent (alpha 0), and the fill bar starts at 0.
        Img("Logo", loading.transform, 0).gameObject.AddComponent<LogoScene>().EaseType = LeanTweenType.easeInOutSine;
        loading.Icone = Img("Icone", loading.transform, 0).gameObject;
        loading.FillAmount = Img("Fill", loading.transform);
        loading.FillAmount.fillAmount = 0;
        // The load screen starts inactive; the World1-1 button shows it before loading.
        var loadScreen = Add<LoadScreen>("LoadScreen", canvas, false);
        loadScreen.EaseType = LeanTweenType.easeOutBack;
        loadScreen.DramezaLogo = Img("DramezaLogo", loadScreen.transform).GetComponent<RectTransform>();
        loadScreen.LoadingText = Txt("LoadingText", loadScreen.transform);

        // Popups: shown one at a time through the PopupManager.
        var popupCanvas = Go("Popups", canvas).transform;
        // Every popup is built inactive with its background hidden, and its content goes into its
        // MessageBox.
        var errorPopup = Popup("ErrorPopup", popupCanvas, popups);
        // The error popup holds both a TMP_Text and a Text message. JetpackPurchase and the life
        // offers get the TMP one, and EUPurchase gets the Text one.
        var errorTmp = Tmp("Message", errorPopup.MessageBox.transform);
        var errorText = Txt("MessageText", errorPopup.MessageBox.transform);
        var errorMenuPopup = Popup("ErrorMenuPopup", popupCanvas, popups);
        var languages = Popup("LanguagePopup", popupCanvas, popups);
        var bonus = Popup("BonusPopup", popupCanvas, popups);
        Txt("Message", bonus.MessageBox.transform, "Welcome gift: plutonium!");
        var invite = Popup("FBLoginInvite", popupCanvas, popups);
        Txt("Message", invite.MessageBox.transform, "Log in with Facebook to play with friends");
        var notif = Popup("NotifPopup", popupCanvas, popups);
        var gifts = Popup("GiftPopup", popupCanvas, popups);

        lang.JetpackXmlManager = xml;
        // L puts each language button in the language popup's box with a TMP label named after the
        // language, and wires its click to the matching ChangeLanguage method.
        lang.SelectColor = Gold;
        (Button, TMP_Text) L(string n, UnityAction a) { var b = Btn(n, languages.MessageBox.transform, a); return (b, Tmp("Text", b.transform, n)); }
        (lang.EnglishButton, lang.EnglishText) = L("English", lang.English);
        (lang.ArabicButton, lang.ArabicText) = L("Arabic", lang.Arabic);
        (lang.FrenshButton, lang.FrenshText) = L("French", lang.Frensh);
        (lang.SpanichButton, lang.SpanichText) = L("Spanish", lang.Spanish);
        (lang.ChineseButton, lang.ChineseText) = L("Chinese", lang.Chinese);
        (lang.PortugueseButton, lang.PortugueseText) = L("Portuguese", lang.Portuguese);
        (lang.RussianButton, lang.RussianText) = L("Russian", lang.Russian);

        // The gift popup holds two prize buttons, 20 energy and 10 plutonium; each click calls
        // AddPrize, and each button carries a "Prize" clip.
        var euPrize = Btn("EUPrize", gifts.MessageBox.transform).gameObject.AddComponent<EUPrize>();
        euPrize.gameObject.AddComponent<AudioSource>().clip = Clip("Prize");
        (euPrize.AddedValue, euPrize.JetpackXmlManager) = (20, xml);
        euPrize.CollectText = Txt("Text", euPrize.transform);
        euPrize.GetComponent<Button>().onClick.AddListener(euPrize.AddPrize);

        // Header: the totals a player sees on the menu.
        var header = Add<WorkshopTrigger>("Header", menu.transform);
        header.JetpackXmlManager = xml;
        header.GlobalPu = Txt("PlutoniumText", header.transform);
        header.GlobalLives = Txt("LivesText", header.transform);
        header.GlobalGrades = Txt("GradesText", header.transform);
        // The energy total is not a header field; it goes to EUPurchase.EUGlobalText.
        var euText = Txt("EUText", header.transform);
        // The plutonium prize gets the header's plutonium text.
        var puPrize = Btn("PUPrize", gifts.MessageBox.transform).gameObject.AddComponent<PUPrize>();
        puPrize.gameObject.AddComponent<AudioSource>().clip = Clip("Prize");
        (puPrize.AddedValue, puPrize.JetpackXmlManager, puPrize.PlotoniumGlobalText) = (10, xml, header.GlobalPu);
        puPrize.CollectText = Txt("Text", puPrize.transform);
        puPrize.GetComponent<Button>().onClick.AddListener(puPrize.AddPrize);

        // The first session gets the language, bonus and invite popups and a bonus of 50; its
        // progress image runs from red to green.
        var first = Add<FirstPlaySession>("FirstPlaySession", menu.transform);
        (first.JetpackXmlManager, first.addedBonus) = (xml, 50);
        (first.Languages, first.Bonus, first.FBLoginInvite) = (languages.gameObject, bonus.gameObject, invite.gameObject);
        first.LivesText = Tmp("LivesCount", first.transform);
        first.Progress = Img("Progress", first.transform);
        (first.StartColor, first.EndColor) = (Color.red, Color.green);
        // The grade badge carries both MenuOrganizer and GradeMessage1, and GradeMessage1 writes
        // to its Grade text.
        var grade = Add<MenuOrganizer>("GradeBadge", menu.transform);
        grade.JetpackXmlManager = xml;
        var gradeMessage = grade.gameObject.AddComponent<GradeMessage1>();
        (gradeMessage.JetpackXmlManager, gradeMessage.GradeText) = (xml, Txt("Grade", grade.transform));
        // OpenFX starts inactive; every button that opens a panel shows it first.
        var openFx = Add<FXWindows>("OpenFX", menu.transform, false);
        (openFx.IsOpenWindow, openFx.EaseType) = (true, LeanTweenType.easeOutQuad);
        openFx.FXGameObject = Img("Window", openFx.transform).gameObject;
        openFx.FXBackground = Img("Background", openFx.transform).gameObject;

        // Worlds and controls.
        var worlds = Panel("WorldPanel", menu.transform);
        // The worlds panel holds the control choice and the world list.
        var wm = worlds.gameObject.AddComponent<WorldManager>();
        (wm.JetpackXmlManager, wm.ConfirmColor, wm.UnconfirmColor) = (xml, Gold, Grey);
        // Tilt calls Control(1) and Joystick calls Control(0); each image is kept so that the
        // manager can colour it.
        wm.TiltButton = Btn("Tilt", worlds.transform, () => wm.Control(1)).GetComponent<Image>();
        wm.JoystickButton = Btn("Joystick", worlds.transform, () => wm.Control(0)).GetComponent<Image>();
        var box = Img("Box", worlds.transform).gameObject;
        box.AddComponent<MessageBoxAnim>();
        // Listeners run in order: the load screen shows, then LoadScene loads "World1-1".
        // RequiredScore is 0.
        wm.Worlds.Add(new Worlds { RequiredScore = 0, World = Btn("World1-1", box.transform, Show(loadScreen.gameObject), () => wm.LoadScene("World1-1")) });

        var lockSetting = Add<LockSetting>("Play", menu.transform);
        lockSetting.JetpackXmlManager = xml;
        // The Play button shows OpenFX and then the worlds panel; the lock icon starts hidden.
        lockSetting.StartButton = Btn("StartButton", lockSetting.transform, Show(openFx.gameObject), Show(worlds.gameObject));
        lockSetting.StartButtonText = Txt("Text", lockSetting.StartButton.transform, "PLAY").gameObject;
        lockSetting.LockIcon = Img("LockIcon", lockSetting.transform).gameObject;
        lockSetting.LockIcon.SetActive(false);
        (lockSetting.ErrorMenuPopup, lockSetting.ErrorMessage) = (errorMenuPopup.gameObject, Tmp("Message", errorMenuPopup.MessageBox.transform));

        // Workshop: jetpacks and colours.
        var workshop = Panel("WorkshopPanel", menu.transform);
        // TransmetedInfo and JetpackPurchase hold links to each other.
        var info = Add<TransmetedInfo>("TransmetedInfo");
        var jp = Add<JetpackPurchase>("Jetpacks", workshop.transform);
        (info.JetpackXmlManager, info.JetpackPurchase) = (xml, jp);
        (jp.JetpackXmlManager, jp.TransmetedInfo, jp.ErrorPopup, jp.ErrorPopupText, jp.PlotoniumGlobalText) = (xml, info, errorPopup, errorTmp, header.GlobalPu);
        jp.JetpackHolder = Go("JetpackHolder", jp.transform);
        (jp.HandlingFill, jp.BoostSpeedFill, jp.TankSizeFill) = (Img("Handling", jp.transform), Img("BoostSpeed", jp.transform), Img("TankSize", jp.transform));
        (jp.Unlock, jp.Use, jp.MyAudioSource) = (Clip("Unlock"), Clip("Use"), jp.gameObject.AddComponent<AudioSource>());
        // Six jetpacks, whose price and required grade rise with the index.
        int[] prices = { 0, 100, 250, 500, 800, 1200 };
        for (int i = 0; i < prices.Length; i++)
        {
            // k copies i for each lambda; capturing the loop's own variable would give every
            // button the final value 6.
            int k = i;
            var b = Btn("Jetpack" + i, jp.transform, () => jp.Purchase(k));
            Tmp("Text", Img("GradeScarf", b.transform).transform);
            // Each jetpack gets its own mesh prefab with a fresh blank sprite.
            var mesh = Prefab(new GameObject("JetpackMesh" + i));
            mesh.AddComponent<SpriteRenderer>().sprite = Blank();
            // Stats grow with the index: jetpack 3 costs 500, needs grade 3, and has handling 1.8,
            // boost 1.6 and tank 190.
            jp.Jetpacks.Add(new Jetpacks
            {
                Price = prices[i], GradeNeeded = i, Handling = 1.2f + 0.2f * i, BoostSpeed = 1f + 0.2f * i, TankSize = 100 + 30 * i,
                MyButton = b, PriceText = Txt("Price", b.transform), ConfirmText = Tmp("Confirm", b.transform), Mesh = mesh,
            });
        }
        var colors = Add<ColorManager>("Colors", workshop.transform);
        colors.JetpackXmlManager = xml;
        (colors.MainMat, colors.SecondaryMat) = (new Material(Shader.Find("Sprites/Default")), new Material(Shader.Find("Sprites/Default")));
        // Four main colours, each with black as its secondary colour; colour i needs grade i.
        Color[] mains = { Color.white, Color.red, Color.blue, Color.green };
        for (int i = 0; i < mains.Length; i++)
        {
            int k = i;
            var b = Btn("Color" + i, colors.transform, () => colors.ChangeColor(k));
            Tmp("GradeMessage", Img("GradeScarf", b.transform).transform);
            Txt("Select", b.transform, "Select");
            colors.Colors.Add(new Colors { MainColor = mains[i], SecondaryColor = Color.black, ColorButtons = b, RequiredGrade = i });
        }
        // Listeners run in this order: OpenFX, the workshop panel, then jp.On and jp.CheckGrade.
        var workshopButton = Btn("WorkshopButton", menu.transform, Show(openFx.gameObject), Show(workshop.gameObject), jp.On, jp.CheckGrade);

        // Shop: lives and energy units.
        var shop = Panel("ShopPanel", menu.transform);
        // One life for 20, and three lives for 50.
        LifeOffer(shop.transform, "Lives1", 20, 1, xml, header, errorPopup, errorTmp);
        LifeOffer(shop.transform, "Lives3", 50, 3, xml, header, errorPopup, errorTmp);
        // The EU offer's component sits on an "Offer" child, but the click listener goes on the
        // button itself: 25 energy for 10.
        var eu = Btn("EU25", shop.transform).transform;
        var euPurchase = Add<EUPurchase>("Offer", eu);
        euPurchase.gameObject.AddComponent<AudioSource>().clip = Clip("Purchase");
        (euPurchase.Price, euPurchase.AddedValue, euPurchase.Again, euPurchase.JetpackXmlManager) = (10, 25, true, xml);
        (euPurchase.PriceText, euPurchase.AddedValueText, euPurchase.Confirm) = (Txt("Price", eu), Txt("Value", eu), Txt("Confirm", eu));
        (euPurchase.ErrorPopup, euPurchase.ErrorPopupText, euPurchase.EUGlobalText, euPurchase.PlotoniumGlobalText) = (errorPopup, errorText, euText, header.GlobalPu);
        eu.GetComponent<Button>().onClick.AddListener(euPurchase.Purchase);
        Btn("ShopButton", menu.transform, Show(openFx.gameObject), Show(shop.gameObject));

        // Spin wheel and its free spins timer.
        var spinPanel = Panel("SpinPanel", menu.transform);
        // The pointer has a circle collider, and each of the ten wheel sectors gets a box collider
        // tagged with its own name.
        var spin = Add<SpinSystem>("Pointer", spinPanel.transform);
        spin.gameObject.AddComponent<CircleCollider2D>();
        (spin.JetpackXmlManager, spin.UiAnimation, spin.EaseType, spin.Roulette) = (xml, spinPanel, LeanTweenType.easeOutQuart, Clip("Roulette"));
        spin.AudioSource = spin.gameObject.AddComponent<AudioSource>();
        spin.Wheel = Img("Wheel", spinPanel.transform).gameObject;
        foreach (var tag in new[] { "SpinPU7", "SpinPU10", "SpinPU15", "SpinPU20", "SpinLife+1", "SpinLife+2", "SpinLife+3", "SpinLife+5", "SpinPU50", "Spin+2" })
            Go(tag, spin.Wheel.transform).AddComponent<BoxCollider2D>().tag = tag;
        spin.SpinButton = Btn("SpinButton", spinPanel.transform, spin.Spin);
        (spin.Lock, spin.Arrows, spin.WinFX) = (Img("Lock", spinPanel.transform), Go("Arrows", spinPanel.transform), Go("WinFX", spinPanel.transform, false));
        spin.SpinText = Txt("Spins", spinPanel.transform);
        spin.SpinText.gameObject.AddComponent<AudioSource>().clip = Clip("NoSpin");
        (spin.PuText, spin.LivesText) = (header.GlobalPu, header.GlobalLives);
        // OnCycleTime is 3 * 3600 = 10800, with up to 5 video ad spins and 1 spin added at a time.
        var generator = Add<SpinGenerator>("SpinTimer", menu.transform);
        (generator.JetpackXmlManager, generator.OnCycleTime, generator.MaxVideoAdsSpins, generator.SpinAddValue) = (xml, 3 * 3600, 5, 1);
        (generator.InitColor, generator.TweenColor, generator.PushNotification) = (Color.white, Gold, generator.gameObject.AddComponent<PushNotification>());
        // A second "SpinButton", under SpinTimer, shows OpenFX and the spin panel and then calls
        // spin.Initialise.
        generator.Container = Btn("SpinButton", generator.transform, Show(openFx.gameObject), Show(spinPanel.gameObject), spin.Initialise).gameObject;
        generator.SpinsText = Tmp("Spins", generator.Container.transform);
        (generator.VideoAdsSpinsText, generator.RemainingTimeText) = (Tmp("VideoAdsSpins", generator.transform), Tmp("RemainingTime", generator.transform));
        generator.FillAmount = Img("Fill", generator.transform);

        // Settings: sound, language, tutorial, quit.
        var settings = Panel("SettingsPanel", menu.transform);
        // Both toggles call CheckSound on every change, whatever the new value.
        var soundControl = Add<SoundControl>("Sound", settings.transform);
        (soundControl.SoundManager, soundControl.NormalColor, soundControl.DisableColor) = (sound, Color.white, Grey);
        (soundControl.SoundToggle, soundControl.SoundToggleText) = (MakeToggle("SoundToggle", soundControl), Tmp("SoundText", soundControl.transform, "Sound"));
        (soundControl.MusicToggle, soundControl.MusicToggleText) = (MakeToggle("MusicToggle", soundControl), Tmp("MusicText", soundControl.transform, "Music"));
        // The tutorial entry gets the notification popup and its TMP message.
        var tuto = Add<InitiateTuto>("Tutorial", settings.transform);
        (tuto.JetpackXmlManager, tuto.NotifPopup, tuto.NotifPopupText) = (xml, notif.gameObject, Tmp("Message", notif.MessageBox.transform));
        Btn("TutorialButton", tuto.transform, tuto.Initiate);
        // The language button shows the popup directly with SetActive.
        Btn("LanguageButton", settings.transform, Show(languages.gameObject));
        Btn("QuitButton", settings.transform, quit.Quit);
        Btn("SettingsButton", menu.transform, Show(openFx.gameObject), Show(settings.gameObject));
    }

    /// <summary>
    /// The purchase component sits on an "Offer" child of the button, Again is set to true, and the
    /// button's click calls Purchase.
    /// </summary>
    static void LifeOffer(Transform shop, string name, int price, int value, JetpackXmlManager xml, WorkshopTrigger header, PopupAnim error, TMP_Text errorText)
    {
        var b = Btn(name, shop).transform;
        var p = Add<PurchaseLives>("Offer", b);
        (p.Price, p.Value, p.Again, p.JetpackXmlManager, p.ErrorPopup, p.ErrorPopupText) = (price, value, true, xml, error, errorText);
        (p.PriceText, p.ValueText, p.Confirm) = (Txt("Price", b), Txt("Value", b), Tmp("Confirm", b));
        (p.LivesCount, p.PlotoniumGlobalText) = (header.GlobalLives, header.GlobalPu);
        b.GetComponent<Button>().onClick.AddListener(p.Purchase);
    }

    /// <summary>
    /// Panels start inactive with a blurred background and a Close button that calls Disappear.
    /// </summary>
    static UiAnimation Panel(string name, Transform parent)
    {
        var p = Add<UiAnimation>(name, parent, false);
        p.gameObject.AddComponent<GraphicRaycaster>();
        p.BlurBackground = true;
        Btn("Close", p.transform, p.Disappear);
        return p;
    }

    /// <summary>
    /// Like panels, popups start inactive; here the Close button sits inside the MessageBox.
    /// </summary>
    static PopupAnim Popup(string name, Transform parent, GameObject manager)
    {
        var p = Add<PopupAnim>(name, parent, false);
        p.gameObject.AddComponent<GraphicRaycaster>();
        p.gameObject.AddComponent<AudioSource>().clip = Clip("Popup");
        (p.PopupManager, p.EaseType, p.BlurBackground) = (manager, LeanTweenType.easeOutBack, true);
        p.PopupBackground = Img("Background", p.transform).gameObject;
        p.PopupBackground.SetActive(false);
        p.MessageBox = Img("Box", p.transform).gameObject;
        Btn("Close", p.MessageBox.transform, p.Disappear);
        return p;
    }

    static Toggle MakeToggle(string name, SoundControl control)
    {
        var t = Add<Toggle>(name, control.transform);
        // The toggle's new value is ignored.
        t.onValueChanged.AddListener(_ => control.CheckSound());
        return t;
    }

    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        // Any object with a parent gets a RectTransform; root objects keep a plain Transform.
        var g = parent == null ? new GameObject(name) : new GameObject(name, typeof(RectTransform));
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();
    static Text Txt(string name, Transform parent, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }
    static TMP_Text Tmp(string name, Transform parent, string text = "")
    {
        // Here FixTMPTextJS is added after TMP_Text.
        var t = Add<TMP_Text>(name, parent);
        t.text = text;
        t.gameObject.AddComponent<FixTMPTextJS>();
        return t;
    }
    static Image Img(string name, Transform parent = null, float alpha = 1)
    {
        // alpha defaults to 1; passing 0 makes the image invisible while it stays active.
        var i = Add<Image>(name, parent);
        (i.sprite, i.color) = (Blank(), new Color(1, 1, 1, alpha));
        return i;
    }
    static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        var b = Img(name, parent).gameObject.AddComponent<Button>();
        // Listeners are added in the order given. With none, the button is bare, and callers add
        // one later, as the EU offer and the prizes do.
        foreach (var call in onClick) b.onClick.AddListener(call);
        return b;
    }
    /// <summary>
    /// Returns an action that shows g each time it runs.
    /// </summary>
    static UnityAction Show(GameObject g) => () => g.SetActive(true);
    /// <summary>
    /// The track loops its same-named clip.
    /// </summary>
    static GameObject Music(string name, Transform parent) { var a = Add<AudioSource>(name, parent); (a.clip, a.loop) = (Clip(name), true); return a.gameObject; }
}
