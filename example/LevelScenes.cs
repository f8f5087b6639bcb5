// The level scenes (World1-1, Tutorial) built as objects the way the Unity scenes hold them.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Scenes;

/// <summary>
/// Builds each level's objects in code. BuildWorld and BuildTutorial each call Common first, which
/// fills the static fields below, and every later helper and assignment reads those fields, so a
/// builder's steps only work in the order written.
/// </summary>
public static class LevelScenes
{
    // The objects both levels share, set while a builder runs.
    static Sprite art;
    /// <summary>
    /// fx is one effect prefab reused for most hit, pickup and touch effect slots. canvas is the UI
    /// root whose RectTransform makes every child made through Go a RectTransform too. player is
    /// the "Frank" root that Player builds.
    /// </summary>
    static GameObject fx, canvas, player;
    static JetpackXmlManager xml;
    static Static st;
    /// <summary>
    /// cs and js are set only inside Player, so any code in Common that needs them has to run after
    /// the Player call.
    /// </summary>
    static ControlSystem cs;
    static JetpackSettings js;
    static InfoBox info;
    static Pool pool;
    static EUStat eu;
    static SoundManager sound;
    static MegaNukeSystem nuke;
    static Death death;

    /// <summary>
    /// Common(100, ...) hands 100 to the Static finish line, and FinishAt(100, ...) below places
    /// the finish box at the same height, so the two numbers move together; the level's objects sit
    /// near x 0 on the way up.
    /// </summary>
    public static void BuildWorld()
    {
        Common(100, false);
        // Eight energy pickups up the climb, each given a kinematic Rigidbody2D so its trigger
        // takes part in contacts without gravity moving it.
        foreach (var (x, y) in new[] { (0f, 4f), (0f, 6f), (0f, 8f), (0f, 40f), (0f, 42f), (-2f, 72f), (2f, 74f), (-2f, 76f) })
            Body("EU", null, x, y, "EU", 0.4f).AddComponent<Rigidbody2D>().isKinematic = true;
        // The comment gate is a 12 by 1 box at y 12; Comments puts the Commentater on it and makes
        // its on-screen text.
        Comments(Box("CommentGate", 0, 12, "Untagged", 12, 1));
        // Both the hit and the break effect slots take the shared fx prefab.
        var crate = Box("Crate", 0, 18, "Untagged", 2, 1).AddComponent<Breackable>();
        (crate.Fx_Hit, crate.Fx_BreakableHit) = (fx, fx);
        // Each pickup slot gets its own prefab from Pickup, whose object name and tag are the same
        // string, for example "ShieldPickup".
        var box = Box("MisteryBox", 0, 24, "Untagged", 1, 1).AddComponent<MisteryBox>();
        (box.Fx_Hit, box.Fx_BreakableHit, box.MyPickups, box.ControlSystem, box.JetpackXmlManager) = (fx, fx, Pickups.Shield, cs, xml);
        (box.AMPPickUp, box.SpinPickUp, box.BigNukePickUp) = (Pickup("AMPPickup"), Pickup("SpinPickup"), Pickup("MegaNukePickup"));
        (box.MagnetPickUp, box.ShieldPickUp, box.BigEUPickUp) = (Pickup("MagnetPickup"), Pickup("ShieldPickup"), Pickup("BigEU"));

        // The checkpoint is a radius-1 trigger at y 32. Its Flames, Locked and Wave children are
        // made under it, with Wave inactive, and its +10 and +1 art slots take the blank sprite.
        var cp = Body("CheckPoint", null, 0, 32, "CheckPoint", 1).AddComponent<CheckPoint>();
        (cp.InfoBox, cp.ImageToSend, cp.ControlSystem, cp.OneLapTime, cp.JetpackXmlManager, cp.Pool) = (info, art, cs, 2, xml, pool);
        (cp.FX, cp.LockedFX, cp.WaveFX, cp.CheckPointFX) = (Go("Flames", cp.transform), Go("Locked", cp.transform), Go("Wave", cp.transform, active: false), fx);
        (cp.FlameCircleAudioSource, cp.Add10, cp.Add1, cp.EUColor) = (Audio(cp.gameObject, "FlameCircle"), art, art, Color.green);

        // A 1 by 1 box tagged "Plant"; LevelSession.Play finds it by that tag and reports it as
        // standing or shaken.
        var plant = Box("Plant", 0, 38, "Plant", 1, 1);
        plant.AddComponent<Rigidbody2D>().isKinematic = true;

        // The turret at (5, 50) has a radius-6 trigger. Iris is its child, and LensPos sits 0.5
        // below the iris, turned 180 degrees so that its up direction points down.
        var eye = Body("Eye", null, 5, 50, "Untagged", 6).AddComponent<Eye>();
        var en = Go("Iris", eye.transform);
        var lens = Go("LensPos", en.transform, 0, -0.5f);
        lens.transform.localRotation = Quaternion.Euler(0, 0, 180);
        // The shot is built inactive at the origin and tagged "Electric", which is one of
        // LevelSession's hazard tags; it becomes the turret's projectile through Prefab(shot)
        // below.
        var shot = Body("Projectile", null, 0, 0, "Electric", 0.3f, active: false);
        shot.AddComponent<Rigidbody2D>().isKinematic = true;
        Audio(shot, "Shot");
        // Its enable and disable effects are pooled Fx instances, so they start hidden and carry
        // AutoDisable.
        var pc = shot.AddComponent<ProjectileCollision>();
        (pc.Fx_Enable, pc.Fx_Disable, pc.Speed) = (Fx("ShotFX", true), Fx("ShotHitFX", true), 8);
        (eye.Player, eye.en, eye.LensPos, eye.Fx_AMP, eye.FocusErea) = (player, en, lens, Go("AMPFX", eye.transform), Pic("FocusArea", eye.transform));
        (eye.EaseType, eye.TimeIntervalBetweenShoots, eye.ProjectileMass, eye.ProjectileLifeTime, eye.Projectile, eye.JetpackXmlManager) =
            (LeanTweenType.easeOutQuad, 1.5f, 5, 2, Prefab(shot), xml);

        // Loose objects with no component of their own, found only by tag: an AMP pickup at 44,
        // rocks at 54 and 62, and a magnet pickup at 68.
        Body("AMPPickup", null, 0, 44, "AMPPickup", 0.5f);
        Body("Rock", null, 0, 54, "Rock", 1);
        Body("Rock", null, 0, 62, "Rock", 1);
        Body("MagnetPickup", null, 0, 68, "MagnetPickup", 0.5f);
        // Weather reads info, art and cs, so it can only run after Common.
        Weather();

        // The score menu starts inactive under the canvas; LevelSession.Play ends its run once
        // this object is active in the hierarchy.
        var menu = Go("ScoreMenu", canvas.transform, active: false);
        var score = menu.AddComponent<ScoreSettings>();
        // FinishAt has to run before score.Finish is assigned on the following lines, and it reads
        // st.InGameUI, which Common sets.
        var finish = FinishAt(100, menu);
        (score.PlotoniumText, score.AltitudeText, score.BestAltitudeText) = (Txt("Plotonium", menu), Txt("Altitude", menu), Txt("BestAltitude", menu));
        (score.LivesText, score.GradeText, score.BestAltitudeFX) = (Txt("Lives", menu), Txt("Grade", menu), Img("BestAltitudeFX", menu, false));
        (score.Finish, score.EaseType, score.NextScene, score.ControlSystem, score.JetpackXmlManager) = (finish, LeanTweenType.easeOutBack, "MainMenu", cs, xml);
        (score.FBHolder, score.UnityAds, score.Static, score.SoundManager) = (Go("FBHolder"), Go("UnityAds"), st, sound);
        // The name "Home" matters: LevelSession.GoHome finds this button on the score menu with
        // transform.Find by that name.
        Btn("Home", menu, menu.AddComponent<Home>().BackHome);
        Btn("Next", menu, score.SceneLoader);
    }

    /// <summary>
    /// The tutorial's finish is at y 30. Common(..., true) gives the player CollisionObstacles
    /// instead of CollisionScript, and FinishAt gets no score menu, so Finish.ScoreMenu stays null
    /// here.
    /// </summary>
    public static void BuildTutorial()
    {
        Common(30, true);
        var tuto = Go("TutoManager").AddComponent<TutoManager>();
        (tuto.TiltText, tuto.JoystickText) = (Tmp("TiltText", canvas).gameObject, Tmp("JoystickText", canvas).gameObject);
        // Unlike the world level, the Commentater here sits on a bare object with no collider.
        var com = Comments(Go("Commentater"));
        // stage is pre-incremented inside the loop, so the keys at y 5, 12 and 22 are named Key1,
        // Key2 and Key3, get Stage 1, 2 and 3, and get TheRate 0, 1 and 2.
        var stage = 0;
        foreach (var y in new[] { 5f, 12f, 22f })
        {
            var key = Body("Key" + ++stage, null, 0, y, "Untagged", 1).AddComponent<Key>();
            Go("FX1", key.transform);
            // Only FX2 gets a ParticleSystem; FX1 stays an empty child.
            Go("FX2", key.transform).AddComponent<ParticleSystem>();
            (key.TouchFX, key.Stage, key.TutoManager, key.Death, key.ControlSystem) = (fx, stage, tuto, death, cs);
            (key.TheRate, key.Commentater, key.JetpackXmlManager) = (stage - 1, com, xml);
        }
        // A single rock at y 16, between the second and third keys.
        Body("Rock", null, 0, 16, "Rock", 1);
        FinishAt(30, null);
    }

    // Camera, save, Static with its HUD and menus, Pool, EUStat, InfoBox, sound, the death menu and the player.
    static void Common(int finishLine, bool tutorial)
    {
        // A fresh blank sprite for each build. Pic, Img and every art slot read this field, so it
        // must be set before any of them run.
        art = Blank();
        xml = Go("JetpackXmlManager").AddComponent<JetpackXmlManager>();
        st = Go("Static").AddComponent<Static>(); // first: its Awake sets the statics that others read when they wake
        fx = Fx("FX");
        // ui: true gives the canvas a RectTransform, so Go gives each UI object made under it a
        // RectTransform as well.
        canvas = Go("Canvas", ui: true);
        sound = Go("SoundManager").AddComponent<SoundManager>();
        (sound.UiShot, sound.InGameSnapshot, sound.MuteSnapshot, sound.MusicOn, sound.MusicOff) = (Snap("Ui"), Snap("InGame"), Snap("Mute"), Snap("MusicOn"), Snap("MusicOff"));
        (sound.UIMusic, sound.InGameMusic) = (Music("UIMusic"), Music("InGameMusic"));

        // The pool holds prefab originals plus empty slots: five EU effects, three plant trigger
        // effects and three bonus displays.
        pool = Go("Pool").AddComponent<Pool>();
        var euFx = Fx("EUFX");
        Audio(euFx, "EUFX2");
        // Both templates are made inactive before Prefab turns them into the pool's originals.
        var plantFx = Go("PlantsTriggerFX", active: false);
        plantFx.AddComponent<SpriteRenderer>().sprite = art;
        var pfx = plantFx.AddComponent<PlantsTriggerFX>();
        (pfx.Frequency, pfx.Magnetude, pfx.MoveSpeed) = (3, 0.3f, 1);
        var bonus = Go("BonusDisplayFX", active: false);
        bonus.AddComponent<EUBonusFx>().TextFX = Pic("Text", bonus.transform);
        // EUSoundManager sits on the pool's own object and gets three clips.
        var sounds = pool.gameObject.AddComponent<EUSoundManager>();
        sounds.Sounds = new[] { Clip("EU1"), Clip("EU2"), Clip("EU3") };
        (pool.OriginalEUFX, pool.OriginalPlantsTriggerFX, pool.OriginalBonusDisplayFX) = (Prefab(euFx), Prefab(plantFx), Prefab(bonus));
        (pool.EUFXs, pool.PlantsTriggerFX, pool.BonusDisplayFX, pool.EUSoundManager) = (new GameObject[5], new GameObject[3], new GameObject[3], sounds);

        // The energy bar lives under the canvas with a tank size of 100 and red as its critical
        // colour.
        eu = Go("EUStat", canvas.transform).AddComponent<EUStat>();
        Audio(eu.gameObject, "Alarm");
        (eu.AddElement, eu.EnergyFillAmount, eu.EUText, eu.EnergyLow) = (Txt("Added", eu.gameObject).gameObject, Img("Energy", eu.gameObject), Txt("EU", eu.gameObject), Img("EnergyLow", eu.gameObject).gameObject);
        (eu.CriticalColor, eu.TankSize, eu.JetpackXmlManager) = (Color.red, 100, xml);

        // All four InfoBox arrays are sized 3, one entry per message line.
        info = Go("InfoBox", canvas.transform).AddComponent<InfoBox>();
        (info.hi, info.InfoBoxText, info.InfoBoxRect, info.InfoBoxImageRect) = (new GameObject[3], new TMP_Text[3], new RectTransform[3], new RectTransform[3]);
        // The loop fills hi and InfoBoxImageRect for each line. The icon cast works because Go
        // makes a RectTransform for any child of a RectTransform, and the message objects hang
        // under InfoBox, which hangs under the canvas.
        for (int i = 0; i < 3; i++)
        {
            info.hi[i] = Tmp("Message" + i, info.gameObject).gameObject;
            info.InfoBoxImageRect[i] = (RectTransform)Img("Icon", info.hi[i]).transform;
        }

        // Panel gives the visible in-game HUD no blur and the hidden pause menu a blurred
        // background.
        var inGame = Panel("InGameUI", true);
        var pause = Panel("PauseMenu", false);
        // These names are looked up later: LevelSession.GoHome clicks "Pause" on InGameUI and then
        // "Home" on the pause menu.
        Btn("Pause", inGame, st.Pause);
        Btn("Resume", pause, st.Unpause);
        Btn("Home", pause, pause.AddComponent<Home>().BackHome);
        // The Critical and O2Level images go to Static below, with ElapsedTime starting at 90, the
        // value LevelSession prints as oxygen.
        var critical = Img("Critical", canvas);
        // The critical warning sound is added disabled.
        Audio(critical.gameObject, "Critical").enabled = false;
        (st.JoystickMenu, st.InGameUI, st.PauseMenu, st.O2RunsOutMenu) = (Prefab(Go("JoystickMenu", ui: true)), inGame, pause, Go("O2RunsOutMenu", canvas.transform, active: false));
        (st.ThePool, st.StaticEUStat, st.SoundManager, st.ElapsedTime, st.FinishLine, st.Critical, st.O2Level) = (pool, eu, sound, 90, finishLine, critical, Img("O2Level", canvas));

        // The death menu starts inactive; LevelSession.Play clicks its "Resume" button by that
        // name one second after the menu shows.
        var deathMenu = Go("DeathMenu", canvas.transform, active: false);
        death = deathMenu.AddComponent<Death>();
        Btn("Resume", deathMenu, death.Resume);
        Btn("Home", deathMenu, deathMenu.AddComponent<Home>().BackHome);
        // Player reads eu, info, pool, death, fx and art, all set above, and it sets cs, js and
        // player, which the links on the following lines use, so the call has to sit exactly here.
        Player(tutorial);
        (death.ControlSystem, death.JetpackXmlManager, eu.ControlSystem, info.ControlSystem) = (cs, xml, cs, cs);
        (st.Frank, st.ControlSystem, st.JetpackSettings) = (player, cs, js);
    }

    /// <summary>
    /// Every player part is made a child of the "Frank" root, which LevelSession.DeliverContacts
    /// uses to tell the player's own colliders from all the others.
    /// </summary>
    static void Player(bool tutorial)
    {
        player = Go("Frank");
        var rb = player.AddComponent<Rigidbody2D>();
        (rb.isKinematic, rb.freezeRotation) = (true, true); // SetTransmitedInfo turns physics on
        var anim = player.AddComponent<Animator>();
        cs = player.AddComponent<ControlSystem>();
        js = player.AddComponent<JetpackSettings>();
        var info2 = player.AddComponent<SetTransmitedInfo>();
        // Go places the camera at local (0, 3, 0); the next line moves it to z -10, keeping it 3
        // above the player and behind the sprites.
        var cam = Go("Main Camera", player.transform, 0, 3, "MainCamera");
        cam.transform.localPosition = new Vector3(0, 3, -10);
        cam.AddComponent<Camera>();
        // The blur effect is added disabled.
        cam.AddComponent<BlurOptimized>().enabled = false;
        (js.ControlSystem, js.JetpackXmlManager, js.TakeOffSound, js.AutoFlyingSound) = (cs, xml, Clip("TakeOff"), Clip("AutoFlying"));
        (js.MyAudioSource, js.TrailAudioSource) = (Audio(Go("JetpackSound", player.transform), null), Audio(Go("Trail", player.transform), "Trail"));
        (info2.ControlSystem, info2.JetpackHolder, info2.JetpackXmlManager, info2.EUStat) = (cs, Go("JetpackHolder", player.transform), xml, eu);

        var magnet = Go("Magnet", player.transform).AddComponent<MagnetSystem>();
        Audio(magnet.gameObject, null);
        // The magnet's pull range is a radius-4 trigger under the player, also handed to Static as
        // StaticMagnetCollision at the end.
        var pull = Body("MagnetCollision", player.transform, 0, 0, "Untagged", 4);
        pull.AddComponent<MagnetActive>();
        (magnet.InfoBox, magnet.ImageToSend, magnet.MagnetTriggerFX, magnet.MagnetFX, magnet.MagnetCollision) = (info, art, fx, magnet.gameObject.AddComponent<ParticleSystem>(), pull);
        (magnet.Erreur, magnet.NormalTimer, magnet.AboutToEndTimer, magnet.JetpackXmlManager) = (Clip("Error"), Clip("Timer"), Clip("TimerEnd"), xml);
        var shield = Go("Shield", player.transform).AddComponent<ShieldSystem>();
        (shield.ShieldFXOn, shield.JetpackXmlManager) = (shield.gameObject.AddComponent<ParticleSystem>(), xml);
        Audio(shield.gameObject, "Shield");
        // AMPTime is 4, and Wave is a radius-0.5 trigger tagged "AMP" under the AMP object.
        var amp = Go("AMP", player.transform).AddComponent<AMPSystem>();
        (amp.InfoBox, amp.ImageToSend, amp.AMPTime, amp.Wave, amp.TimerAudioSource) = (info, art, 4, Body("Wave", amp.transform, 0, 0, "AMP", 0.5f), Audio(amp.gameObject, null));
        (amp.NormalTimer, amp.AboutToEndTimer, amp.JetpackXmlManager) = (Clip("Timer"), Clip("TimerEnd"), xml);
        // MegaNuke is a radius-3 trigger tagged "Nuke", 2 below its parent; it gets NukeCollision
        // further down, once PlantsContact exists.
        nuke = Go("MegaNukeSystem", player.transform).AddComponent<MegaNukeSystem>();
        (nuke.InfoBox, nuke.ImageToSend, nuke.MegaNuke, nuke.MyCamera, nuke.JetpackXmlManager) = (info, art, Body("MegaNuke", nuke.transform, 0, -2, "Nuke", 3), cam, xml);

        // The player's own hit circle, radius 0.5 and tagged "Player". The tutorial flag only
        // chooses which component handles hazards, and both get the same five fields.
        var coll = Body("PlayerCollision", player.transform, 0, 0, "Player", 0.5f);
        if (tutorial)
        {
            var hits = coll.AddComponent<CollisionObstacles>();
            (hits.RockFX, hits.TreeFX, hits.MetalFX, hits.ElectricFX, hits.ControlSystem) = (fx, fx, fx, fx, cs);
        }
        else
        {
            var hits = coll.AddComponent<CollisionScript>();
            (hits.RockFX, hits.TreeFX, hits.MetalFX, hits.ElectricFX, hits.ControlSystem) = (fx, fx, fx, fx, cs);
        }
        // CollisionPickables receives every power-up system and the pool, so each pickup contact
        // can reach its system.
        var pick = coll.AddComponent<CollisionPickables>();
        (pick.MagnetSystem, pick.ShieldSystem, pick.AMPSystem, pick.MegaNukeSystem, pick.JetpackXmlManager, pick.Pool) = (magnet, shield, amp, nuke, xml, pool);
        var bits = Go("EUBits"); // a BigEU bursts into five EU bits that fly apart, then home in on the player
        // Each of the five bits is turned 72 degrees further, and its position is set to its own
        // up direction, one unit out: bit 0 sits at (0, 1) and bit 1 at about (-0.95, 0.31). This
        // holds because the EUBits root is unrotated at the origin, since transform.up is a world
        // direction.
        for (int i = 0; i < 5; i++)
        {
            var bit = Body("EU", bits.transform, 0, 0, "EU", 0.3f);
            bit.transform.localRotation = Quaternion.Euler(0, 0, 72 * i);
            bit.transform.localPosition = bit.transform.up;
            bit.AddComponent<Rigidbody2D>().isKinematic = true;
            bit.AddComponent<EUBigFX>().EaseType = LeanTweenType.easeOutQuad;
        }
        (pick.AMPFX, pick.EUBigFX, pick.GenericFX, pick.SpinFX, pick.MegaNukeFX, pick.MagnetFX, pick.ShieldFX) = (fx, Fx("BigEUFX"), Prefab(bits), fx, fx, fx, fx);
        // PlantsContact gets shake easing, green for energy counts and magenta for plutonium
        // counts; its +1, +5 and +10 art slots all take the blank sprite.
        var plants = coll.AddComponent<PlantsContact>();
        (plants.EaseType, plants.EURepulseFX, plants.Add1, plants.Add5, plants.Add10) = (LeanTweenType.easeShake, fx, art, art, art);
        (plants.EUColor, plants.PUColor, plants.MegaNukeSystem, plants.JetpackXmlManager) = (Color.green, Color.magenta, nuke, xml);
        // This has to follow the creation of PlantsContact, because NukeCollision keeps a link to
        // it.
        nuke.MegaNuke.AddComponent<NukeCollision>().PlantsContact = plants;
        // A wider, radius-1.5 trigger under the player for plants.
        Body("PlantsTrigger", player.transform, 0, 0, "Untagged", 1.5f).AddComponent<PlantsTrigger>();
        (cs.RB, cs.MyAnimator, cs.PlayerCollision, cs.Death, cs.Static, cs.SetTransmitedInfo) = (rb, anim, coll, death, st, info2);
        (cs.JetpackSettings, cs.ShieldSystem, cs.JetpackXmlManager) = (js, shield, xml);
        st.StaticMagnetCollision = pull;
    }

    /// <summary>
    /// This reads canvas and cs, so it is only valid after Common. The comment text starts
    /// inactive, and the six clips go from "Nice" to "Extraordinary" in order.
    /// </summary>
    static Commentater Comments(GameObject holder)
    {
        var com = holder.AddComponent<Commentater>();
        var text = Tmp("Comment", canvas, false);
        Go("CommentFX", text.transform).AddComponent<ParticleSystem>();
        Audio(text.gameObject, "Comment");
        text.gameObject.AddComponent<CommentFX>();
        (com.ControlSystem, com.CommentText, com.TheRate, com.MyAudioSource) = (cs, text, Rate.good, Audio(holder, null));
        com.AudioClip = new[] { Clip("Nice"), Clip("Good"), Clip("Amazing"), Clip("Excellent"), Clip("Fantastic"), Clip("Extraordinary") };
        return com;
    }

    /// <summary>
    /// The finish box is 40 wide and 1 high at x 0, spanning x -20 to 20 across the climb. It reads
    /// st, cs and js, all set by Common.
    /// </summary>
    static Finish FinishAt(float y, GameObject scoreMenu)
    {
        var f = Box("Finish", 0, y, "FinishLine", 40, 1).AddComponent<Finish>();
        (f.ScoreMenu, f.ControlSystem, f.InGameMenu, f.JetpackSettings, f.JetpackXmlManager) = (scoreMenu, cs, st.InGameUI, js, xml);
        return f;
    }

    /// <summary>
    /// Rain, thunder and fog hang under the DayNight object, and Broadcast gets links to all of
    /// them; one day lasts 120.
    /// </summary>
    static void Weather()
    {
        var sky = Go("DayNight");
        var day = sky.AddComponent<DayNight>();
        var news = sky.AddComponent<Broadcast>();
        var rain = Go("Rain", sky.transform).AddComponent<Rain>();
        (rain.DayNightScript, rain.Rain_Fx, rain.RainAudioSource) = (day, rain.gameObject.AddComponent<ParticleSystem>(), Audio(rain.gameObject, "Rain"));
        var thunder = Go("Thunder", sky.transform).AddComponent<ThunderSystem>();
        (thunder.DayNightScript, thunder.ControlSystem, thunder.LighteningAudioSource) = (day, cs, Audio(thunder.gameObject, "Thunder"));
        // The two lightning sprites are root objects at (3, 30) and (-3, 80), found by their tag
        // rather than by their parent.
        Pic("Lightening", null, 3, 30).tag = "Lightening";
        Pic("Lightening", null, -3, 80).tag = "Lightening";
        var fog = Go("Fog", sky.transform).AddComponent<FogEffect>();
        (fog.FogMat, fog.GlobeMat, fog.DayNight) = (new Material(Shader.Find("Fog")), new Material(Shader.Find("Globe")), day);
        (day.OneDayTime, day.Broadcast) = (120, news);
        (news.DayNight, news.Rain, news.Lightening, news.Fog, news.InfoBox, news.ImageToSend, news.ImageToSendFB) = (day, rain, thunder, fog, info, art, art);
        // One spawner for the sun and one for the moon, both placed at y 40 under the sky.
        foreach (var sun in new[] { true, false })
        {
            var s = Pic(sun ? "Sun" : "Moon", sky.transform, 0, 40).AddComponent<SunMoonSpawner>();
            (s.IsSun, s.MyPrb, s.DayNight) = (sun, Prb.Always, day);
        }
    }

    /// <summary>
    /// A RectTransform is used when ui is set or the parent already has one. SetParent with false
    /// keeps the local values, so x and y stay relative to the parent, and the active flag is
    /// applied last.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true, bool ui = false)
    {
        var g = ui || parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        (g.transform.localPosition, g.tag) = (new Vector3(x, y, 0), tag);
        g.SetActive(active);
        return g;
    }

    static GameObject Pic(string name, Transform parent, float x = 0, float y = 0)
    {
        // This reads art, so it needs Common's Blank() to have run first.
        var g = Go(name, parent, x, y);
        g.AddComponent<SpriteRenderer>().sprite = art;
        return g;
    }

    // A trigger with blank art: a circle of the given radius, or a box.
    static GameObject Body(string name, Transform parent, float x, float y, string tag, float radius, bool active = true)
    {
        // The radius is in local units; LevelSession.Shape scales it by the larger of the object's
        // x and y scale. The active flag is applied only after the tag and collider are set.
        var g = Pic(name, parent, x, y);
        (g.tag, g.AddComponent<CircleCollider2D>().radius) = (tag, radius);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Boxes are always root objects, with a collider of w by h.
    /// </summary>
    static GameObject Box(string name, float x, float y, string tag, float w, float h)
    {
        var g = Pic(name, null, x, y);
        (g.tag, g.AddComponent<BoxCollider2D>().size) = (tag, new Vector2(w, h));
        return g;
    }

    /// <summary>
    /// The object's name and tag are both the given string, and the trigger radius is 0.5.
    /// </summary>
    static GameObject Pickup(string tag) => Prefab(Body(tag, null, 0, 0, tag, 0.5f));

    // A particle effect with its sound; pooled ones start hidden and hide themselves again.
    static GameObject Fx(string name, bool pooled = false)
    {
        var g = Pic(name, null);
        g.AddComponent<ParticleSystem>();
        // The effect's sound uses the clip named like the effect itself.
        Audio(g, name);
        if (pooled) { g.AddComponent<AutoDisable>(); g.SetActive(false); }
        return Prefab(g);
    }

    static AudioSource Audio(GameObject g, string clip)
    {
        var a = g.AddComponent<AudioSource>();
        // A null clip leaves an empty source, which the component that receives it fills.
        if (clip != null) a.clip = Clip(clip);
        return a;
    }

    static GameObject Panel(string name, bool active)
    {
        var g = Go(name, canvas.transform);
        g.AddComponent<GraphicRaycaster>();
        // A panel that starts hidden gets a blurred background; the one shown at start does not.
        g.AddComponent<UiAnimation>().BlurBackground = !active;
        g.SetActive(active);
        return g;
    }

    static Text Txt(string name, GameObject parent) => Go(name, parent.transform).AddComponent<Text>();
    static TMP_Text Tmp(string name, GameObject parent, bool active = true)
    {
        var g = Go(name, parent.transform, active: active);
        // FixTMPTextJS is added before the TMP_Text component.
        g.AddComponent<FixTMPTextJS>();
        return g.AddComponent<TMP_Text>();
    }
    static Image Img(string name, GameObject parent, bool active = true)
    {
        var i = Go(name, parent.transform, active: active).AddComponent<Image>();
        i.sprite = art;
        return i;
    }
    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        // Every button is an Image with the blank art plus a Button, and the given action is its
        // only listener.
        var b = Img(name, parent).gameObject.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }
    /// <summary>
    /// Music tracks are looping children of the sound manager, so sound has to be set before this
    /// runs.
    /// </summary>
    static GameObject Music(string name) { var a = Audio(Go(name, sound.transform), name); a.loop = true; return a.gameObject; }
}
