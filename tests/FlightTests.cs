/*
 * Drives whole levels through the Host and Kit harness to check the jetpack game's rules for
 * flight, steering, oxygen, pause, energy, pickups, death and respawn. Lv loads a scene after
 * putting a known jetpack into TransmetedInfo and gives short paths to the level's ControlSystem,
 * Static, EUStat, Pool, collision handlers and saved jetpack database. Every test starts with
 * Kit.NewRun; most then load a level, move time on with RunSeconds or RunFrames, feed contacts
 * with Host.TriggerEnter or TriggerExit, and assert between the steps. Hit triggers a freshly made
 * tagged collider against the player body, so the tag alone picks the outcome.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The example's level scene, flown with a known jetpack in use (the menu's TransmetedInfo would set it).
class Lv
{
    /// <summary>
    /// The loaded level's ControlSystem; every other member reaches through it or through Static.
    /// </summary>
    public ControlSystem Cs;
    public Static St => Cs.Static;
    public Death Death => Cs.Death;
    public GameObject Body => Cs.PlayerCollision;
    /// <summary>
    /// Eu and Pool read static members of Static instead of going through Cs.
    /// </summary>
    public EUStat Eu => Static.EUStat;
    public Pool Pool => Static.Pool;
    public CollisionPickables Picks => Body.GetComponent<CollisionPickables>();
    public GameObject Fx => Picks.AMPFX;
    public JetpackXmlManager Xml => Cs.JetpackXmlManager;
    public JetpackDatabase Db => Xml.JetpackDB;
    /// <summary>
    /// Lives come from the jetpack database, the store the rock test finds unchanged in a new run.
    /// </summary>
    public int Lives => Db.Lives.NumberOfLives;
    /// <summary>
    /// Setting Energy writes the database value directly, so tests run a frame afterwards for
    /// EUStat to show it.
    /// </summary>
    public int Energy { get => Db.Energy.EnergyUnits; set => Db.Energy.EnergyUnits = value; }
    /// <summary>
    /// The player's height is the ControlSystem object's y, not the body's.
    /// </summary>
    public float Y => Cs.transform.position.y;
    /// <summary>
    /// True only while some info box text is shown and matches exactly; a message once shown and
    /// then hidden no longer counts.
    /// </summary>
    public bool Said(string text) => Picks.MagnetSystem.InfoBox.InfoBoxText.Any(t => t.gameObject.activeSelf && t.text == text);

    public static GameObject G(string n, Transform p = null, params Type[] t) => Kit.Make(n, p, t);
    /// <summary>
    /// Made and then marked through Host.MarkPrefab, so the level clones it rather than using it in
    /// place.
    /// </summary>
    public static GameObject Prefab(string n, params Type[] t) { var g = G(n, null, t); Host.MarkPrefab(g); return g; }
    /// <summary>
    /// The tag equals the name, and the circle collider lets it be fed to TriggerEnter; it sits at
    /// (0, y, 0).
    /// </summary>
    public static GameObject Thing(string tag, float y = 0) { var g = G(tag, null, typeof(CircleCollider2D)); g.tag = tag; g.transform.position = new Vector3(0, y, 0); return g; }

    public static Lv Play(string scene = "World1-1", float tank = 100)
    {
        // Handling 0.5, BoostSpeed 2 and the tank size reach the level as body drag 0.5,
        // SpringForce 2 and EUStat.TankSize, as the first flight test checks.
        TransmetedInfo.JetpackMesh = Prefab("Mesh");
        (TransmetedInfo.Handling, TransmetedInfo.BoostSpeed, TransmetedInfo.TankSize) = (0.5f, 2, tank);
        return new Lv { Cs = Kit.Load<ControlSystem>(scene) };
    }
}

public class FlightTests
{
    /// <summary>
    /// The default Rock tag makes a plain obstacle hit that costs a life.
    /// </summary>
    static void Hit(Lv l, string tag = "Rock") => Host.TriggerEnter(l.Body, Lv.Thing(tag));

    [Fact]
    public void FlightAppliesTheJetpackInUseClimbsAndRaisesAltitude()
    {
        Kit.NewRun();
        var l = Lv.Play();
        var js = l.Cs.JetpackSettings; var holder = l.Cs.SetTransmitedInfo.JetpackHolder.transform;
        SpeedDisplayer sd = null;
        Host.Build(() =>
        {
            // The speed display gets a RectTransform needle as a child and a Text on its own
            // object, and reads the level's ControlSystem.
            sd = Lv.G("Speed", null, typeof(RectTransform), typeof(Image)).AddComponent<SpeedDisplayer>();
            (sd.ControlSystem, sd.Indicator, sd.SpeedText) = (l.Cs, (RectTransform)Lv.G("Needle", sd.transform, typeof(RectTransform)).transform, sd.gameObject.AddComponent<Text>());
        });
        Assert.True(l.Cs.IsGameOn);
        Assert.False(l.Cs.RB.isKinematic);
        Assert.Equal((0.5f, 2f, 100f), (l.Cs.RB.drag, l.Cs.SpringForce, l.Eu.TankSize));
        Assert.Equal("Mesh(Clone)", holder.GetChild(0).name);
        Assert.Same(js.TakeOffSound, js.MyAudioSource.clip);
        // The finish line is set at 50, well above the 6 to 9 units the player climbs here.
        l.St.FinishLine = 50;
        Host.RunSeconds(1.1f);
        Assert.InRange(l.Y, 6, 9);
        Assert.InRange(l.Cs.Altitude / 2, l.Y - 0.2f, l.Y); // reckoned before the last physics step
        Assert.Same(js.AutoFlyingSound, js.MyAudioSource.clip);
        float v = l.Cs.RB.velocity.y;
        // The text is ten times the vertical speed with no decimals, so a speed of 7.34 reads "73
        // Km".
        Assert.Equal((v * 10).ToString("F0") + " Km", sd.SpeedText.text);
        // The needle should sit at -25 times the speed; adding 25v and wrapping into -180..180
        // must give 0, e.g. v = 7 gives z = 185, and 185 + 175 = 360 wraps to 0.
        Assert.Equal(0, ((sd.Indicator.eulerAngles.z + 25 * v) % 360 + 540) % 360 - 180, 2);
    }

    [Fact]
    public void SteeringTakesTheJoystickAxisOrTheTiltWhenTiltIsChosen()
    {
        Kit.NewRun();
        var l = Lv.Play();
        Host.SetAxis("Horizontal", 1);
        // Both inputs are set at once; on the first load the level steers by the joystick axis
        // alone.
        Host.Acceleration = new Vector3(-0.5f, 0, 0);
        Host.RunFrames(2);
        float x = l.Cs.RB.velocity.x;
        Assert.InRange(x, 7, 8);
        // With IsTilt saved as 1 before reloading, the tilt is used instead: x -0.5 against axis 1
        // gives half the speed the other way, so 7.5 becomes -3.75.
        PlayerPrefs.SetInt("IsTilt", 1);
        l = Lv.Play();
        Host.RunFrames(2);
        Assert.Equal(-x / 2, l.Cs.RB.velocity.x, 3);
    }

    [Fact]
    public void OxygenCountsDownGoesCriticalAt35PercentAndRunsOutIntoItsMenu()
    {
        Kit.NewRun();
        var l = Lv.Play();
        var st = l.St;
        // Straight after the load the count already stands one below its start value.
        Assert.Equal(st.InitElapsedTime - 1, st.ElapsedTime);
        // A 4 s supply makes each second a quarter of the bar: 3/4 after one second, then 2/4,
        // still above 35%, then 1/4, which is critical.
        st.ElapsedTime = 4; st.InitElapsedTime = 4;
        Host.RunSeconds(1);
        Assert.Equal(0.75f, st.O2Level.fillAmount, 3);
        Host.RunSeconds(1);
        Assert.False(st.IsCritical);
        Host.RunSeconds(1);
        Assert.True(st.IsCritical);
        Assert.Equal(Color.red, st.O2Level.color);
        Assert.True(st.Critical.GetComponent<AudioSource>().enabled);
        Assert.False(st.O2RunsOutMenu.activeSelf);
        // At 0 the run-out menu pauses the game, hides the play controls and freezes the body.
        Host.RunSeconds(1);
        Assert.Equal(0, st.ElapsedTime);
        Assert.True(st.O2RunsOutMenu.activeSelf && Static.IsPaused);
        Assert.Equal(0, Time.timeScale);
        Assert.False(st.InGameUI.activeSelf || Static.JoystickMenuInst.activeSelf || l.Cs.IsGameOn);
        Assert.True(l.Cs.RB.isKinematic);
    }

    [Fact]
    public void PauseFreezesPlayAndOxygenAndUnpauseResumesThem()
    {
        Kit.NewRun();
        var l = Lv.Play();
        var st = l.St;
        Host.RunSeconds(0.5f);
        st.Pause();
        // Height and oxygen are taken right after pausing, to compare once two seconds have
        // passed.
        float y = l.Y; int o2 = st.ElapsedTime;
        Host.RunSeconds(2);
        Assert.True(st.PauseMenu.activeSelf);
        Assert.False(st.InGameUI.activeSelf || Static.JoystickMenuInst.activeSelf);
        Assert.Equal((y, o2), (l.Y, st.ElapsedTime));
        st.Unpause();
        Host.RunSeconds(1.5f);
        Assert.False(st.PauseMenu.activeSelf);
        Assert.True(st.InGameUI.activeSelf && Static.JoystickMenuInst.activeSelf && l.Cs.IsGameOn);
        // In 1.5 s of play after unpausing, the player rises more than 5 units and the oxygen
        // counts down at least once.
        Assert.True(l.Y > y + 5 && st.ElapsedTime < o2);
        // The tutorial pause keeps time running but holds the player, the oxygen and the play time.
        st.TutoPause();
        (y, o2) = (l.Y, st.ElapsedTime); int played = Static.PlayTime;
        Host.RunSeconds(2);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal((y, o2, played), (l.Y, st.ElapsedTime, Static.PlayTime));
    }

    [Fact]
    public void EnergyPickupsFillTheTankThroughThePoolAndStepThroughTheSounds()
    {
        Kit.NewRun();
        var l = Lv.Play();
        var snd = l.Pool.EUSoundManager;
        // Each pick waits, triggers a new energy unit at height 3, and returns the position of the
        // chosen sound in the sound list.
        int Pick(float wait) { Host.RunSeconds(wait); Host.TriggerEnter(l.Body, Lv.Thing("EU", 3)); return Array.IndexOf(snd.Sounds, snd.SelectedSound); }
        var eu = Lv.Thing("EU", 3);
        Host.TriggerEnter(l.Body, eu);
        // A second pickup 2 s after the first steps to sound 1.
        Assert.Equal(1, Pick(2));
        Host.RunFrames(1);
        // Two pickups lift the energy from 50 to 52, and the shown increment sums them as +2.
        Assert.Equal(52, l.Energy);
        // Unity's overloaded == reports the picked-up unit as destroyed.
        Assert.True(eu == null);
        Assert.Equal("+2", l.Eu.AddElement.GetComponent<Text>().text);
        // The second pickup's effect is the one in pool slot 2: it plays at the unit's height with
        // that pickup's sound, while slot 3 stays idle.
        var fx = l.Pool.EUFXs[2];
        Assert.True(fx.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(3, fx.transform.position.y);
        Assert.Same(snd.Sounds[1], fx.GetComponent<AudioSource>().clip);
        Assert.False(l.Pool.EUFXs[3].GetComponent<ParticleSystem>().isPlaying);
        // Each pickup within 2.5 s steps on through the sounds; a quiet 2.5 s starts them again.
        Assert.Equal(new[] { 2, 0, 0 }, new[] { Pick(1), Pick(0.5f), Pick(2.6f) });
    }

    [Fact]
    public void EUStatClampsToTheTankAndAlarmsOnceBelow30UntilReArmedAbove()
    {
        Kit.NewRun();
        var l = Lv.Play(tank: 130);
        var e = l.Eu; var fill = e.EnergyFillAmount;
        // Adding 90 would pass the 130 tank, so the energy is held at 130.
        e.AddTrigered(90);
        Assert.Equal(130, l.Energy);
        // 130 - 140 would give -10, held at 0, while TotalValueToAdd keeps the unclamped sum of
        // both requests, 90 - 140 = -50.
        e.AddTrigered(-140);
        Assert.Equal(0, l.Energy);
        Assert.Equal(-50, e.TotalValueToAdd);
        // Within 3.2 s the pending total drains back to 0.
        Host.RunSeconds(3.2f);
        Assert.Equal(0, e.TotalValueToAdd);
        l.Energy = 40; Host.RunFrames(1);
        Assert.Equal(Color.white, fill.color);
        // At 40 of 130 the bar fills 40/130, about 0.308, and stays white.
        Assert.Equal(40 / 130f, fill.fillAmount, 3);
        Assert.Equal("40/130", e.EUText.text);
        // At exactly 30 the bar turns red, so the alarm includes 30 itself.
        l.Energy = 30; Host.RunFrames(1);
        Assert.Equal(Color.red, fill.color);
        // Painting the bar blue shows the alarm fires once: falling to 10 does not paint it red
        // again.
        fill.color = Color.blue;
        l.Energy = 10; Host.RunFrames(1);
        Assert.Equal(Color.blue, fill.color);
        // Going above 30 re-arms the alarm: 31 turns the bar white, and 29 then alarms again.
        l.Energy = 31; Host.RunFrames(1);
        Assert.Equal(Color.white, fill.color);
        l.Energy = 29; Host.RunFrames(1);
        Assert.Equal(Color.red, fill.color);
    }

    [Fact]
    public void BigEnergyUnitsBurstIntoBitsThatArePulledToThePlayerAndCollected()
    {
        Kit.NewRun();
        var l = Lv.Play();
        foreach (var eu in GameObject.FindGameObjectsWithTag("EU")) Object.Destroy(eu); // only the burst's bits count
        Lv.Thing("BigEU", 2); // as a mystery box leaves it, flown through with the scene's contacts
        // Each frame is followed by a contact pass, so the body collects what it flies into as it
        // climbs.
        for (int i = 0; i < 50; i++) { Host.RunFrames(1); LevelSession.DeliverContacts(); }
        Assert.Equal(55, l.Energy); // five bits, those left behind pulled back
        // A second big unit, built by hand five units above the player, checks the pull on the
        // bits apart from the count.
        var big = Lv.Thing("Untagged", l.Y + 5).AddComponent<EnergyUnitBig>();
        (big.GenericFX, big.SecondEUBigFX) = (l.Picks.GenericFX, l.Fx);
        Host.TriggerEnter(big.gameObject, l.Body);
        Host.RunFrames(1);
        Assert.True(big == null);
        // One of the bits it left: by 0.3 s it has become magnetic, and by 1.8 s it sits within
        // 0.5 of the magnet collider.
        var bit = Object.FindObjectOfType<EUBigFX>();
        Host.RunSeconds(0.3f);
        Assert.NotNull(bit.GetComponent<IsMagnet>());
        Host.RunSeconds(1.5f);
        Assert.InRange(Vector2.Distance(bit.transform.position, Static.MagnetCollision.transform.position), 0, 0.5f);
    }

    [Fact]
    public void CircularFxGivesEnergyHalfASecondAfterEachPassWithAPooledBonus()
    {
        Kit.NewRun();
        var l = Lv.Play();
        CircularFX c = null;
        // The ring's glow child starts hidden, and the ring takes its energy and bonus display
        // from this level's XML manager and pool.
        Host.Build(() => { c = Lv.Thing("Ring").AddComponent<CircularFX>(); Lv.G("Glow", c.transform); (c.JetpackXmlManager, c.Pool, c.OneLapTime) = (l.Xml, l.Pool, 1); });
        var glow = c.transform.GetChild(0).gameObject;
        Assert.False(glow.activeSelf);
        Host.TriggerEnter(c.gameObject, l.Body);
        // 0.4 s after the pass nothing has been given; by 0.6 s the glow is on and 5 has been
        // added, 50 to 55.
        Host.RunSeconds(0.4f);
        Assert.Equal(50, l.Energy);
        Host.RunSeconds(0.2f);
        Assert.True(glow.activeSelf);
        Assert.Equal(55, l.Energy);
        // The bonus shows in the pool's second display slot and is gone within a further 1.6 s.
        var bonus = l.Pool.BonusDisplayFX[1];
        Assert.True(bonus.activeSelf);
        Host.RunSeconds(1.6f);
        Assert.False(bonus.activeSelf);
        Host.TriggerEnter(c.gameObject, l.Body);
        Host.RunSeconds(0.6f);
        // A second pass half a second earlier gives another 5, making 60.
        Assert.Equal(60, l.Energy);
    }

    [Fact]
    public void EuFxReplayOnEachEnableAndSwitchThemselvesOff()
    {
        Kit.NewRun();
        EUSimpleFx s = null; EuSmallNewFX m = null;
        // Each call makes a new one-pixel sprite; the checks tell the sprites apart only by
        // reference.
        Sprite Sp() => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        Host.Build(() =>
        {
            s = Lv.G("Simple", null, typeof(SpriteRenderer)).AddComponent<EUSimpleFx>();
            m = Lv.G("Small", null, typeof(SpriteRenderer)).AddComponent<EuSmallNewFX>();
            (m.MySprireRenderer, m.Sprite1, m.Sprite2, m.Sprite3) = (m.GetComponent<SpriteRenderer>(), Sp(), Sp(), Sp());
        });
        // The small effect moves through its sprites over time: sprite 2 shows 0.15 s in, and by
        // 0.45 s it has switched itself off.
        Host.RunSeconds(0.15f);
        Assert.Same(m.Sprite2, m.MySprireRenderer.sprite);
        Host.RunSeconds(0.3f);
        Assert.False(m.gameObject.activeSelf);
        Assert.True(s.gameObject.activeSelf);
        // The simple effect is still on at 0.45 s and off by 1.05 s.
        Host.RunSeconds(0.6f);
        Assert.False(s.gameObject.activeSelf);
        // Enabling again resets each effect at once: the simple one restarts from zero scale, the
        // small one from its first sprite.
        s.gameObject.SetActive(true); m.gameObject.SetActive(true);
        Assert.Equal(Vector3.zero, s.transform.localScale);
        Assert.Same(m.Sprite1, m.MySprireRenderer.sprite);
        Host.RunSeconds(1.1f);
        Assert.False(s.gameObject.activeSelf || m.gameObject.activeSelf);
    }

    [Fact]
    public void ShieldPickupAbsorbsOneHit()
    {
        Kit.NewRun();
        var l = Lv.Play();
        var sh = l.Cs.ShieldSystem;
        Hit(l, "ShieldPickup");
        Assert.True(sh.IsShield && sh.ShieldFXOn.isPlaying);
        // The first rock is absorbed: shield and effect go, no death menu opens, play goes on and
        // lives stay at 7.
        Hit(l);
        Assert.False(sh.IsShield || sh.ShieldFXOn.isPlaying || l.Death.gameObject.activeSelf);
        Assert.True(l.Cs.IsGameOn);
        Assert.Equal(7, l.Lives);
        // With the shield spent, the next rock costs a life, 7 to 6.
        Hit(l);
        Assert.Equal(6, l.Lives);
    }

    [Fact]
    public void MagnetPullsEnergyUnitsForFiveSecondsAndIsNotExtended()
    {
        Kit.NewRun();
        var l = Lv.Play();
        var m = l.Picks.MagnetSystem; var mc = m.MagnetCollision;
        Hit(l, "MagnetPickup");
        Assert.True(mc.activeSelf && m.MagnetFX.isPlaying && l.Said("Magnet activated!"));
        var eu = Lv.Thing("EU", 6);
        // Being kinematic, the unit takes no gravity, so only the magnet's pull moves it.
        eu.AddComponent<Rigidbody2D>().isKinematic = true;
        Host.TriggerEnter(mc, eu);
        Host.RunSeconds(1);
        Assert.InRange(Vector2.Distance(eu.transform.position, mc.transform.position), 0, 0.5f);
        Host.RunSeconds(2);
        // A second call 3 s in only shows a wait message; the magnet still ends 5 s after the
        // pickup, so it is off by 5.1 s.
        m.Magnet();
        Assert.True(l.Said("Please wait..."));
        Host.RunSeconds(2.1f);
        Assert.False(mc.activeSelf || m.IsMagnet || m.MagnetFX.isPlaying);
    }

    [Fact]
    public void AmpAndMegaNukeReleaseOnePulseAtATimeAndReset()
    {
        Kit.NewRun();
        var l = Lv.Play();
        var amp = l.Picks.AMPSystem; var nuke = l.Picks.MegaNukeSystem; var mn = nuke.MegaNuke;
        Hit(l, "AMPPickup");
        Assert.True(amp.Wave.activeSelf && amp.IsAMP);
        Host.RunSeconds(0.6f);
        Assert.False(amp.Wave.activeSelf);
        // After its pulse the wave is reset to zero scale and full opacity, ready for the next
        // one.
        Assert.Equal((Vector3.zero, 1f), (amp.Wave.transform.localScale, amp.Wave.GetComponent<SpriteRenderer>().color.a));
        // While IsAMP is still set, a further release is refused and the wave stays off.
        amp.AMPRelease();
        Assert.False(amp.Wave.activeSelf);
        Host.RunSeconds(3.5f);
        Assert.False(amp.IsAMP);
        // Once IsAMP has cleared, about 4.1 s after the pickup, a release shows the wave again.
        amp.AMPRelease();
        Assert.True(amp.Wave.activeSelf);
        // With PUCollected at 3, the MegaNuke pickup launches the nuke.
        nuke.PUCollected = 3;
        Hit(l, "MegaNukePickup");
        float y = mn.transform.position.y;
        Assert.True(mn.activeSelf);
        Host.RunSeconds(0.5f);
        // In half a second the nuke climbs more than 10 units; by 1.1 s it is hidden and back at
        // its start with full opacity, and the count is 0.
        Assert.True(mn.transform.position.y > y + 10);
        Host.RunSeconds(0.6f);
        Assert.False(mn.activeSelf);
        Assert.Equal((nuke.InitialeYPosition, 1f), (mn.transform.localPosition.y, mn.GetComponent<SpriteRenderer>().color.a));
        Assert.Equal(0, nuke.PUCollected);
    }

    [Fact]
    public void RockContactCostsASavedLifeAndShowsTheDeathMenu()
    {
        // The value NewRun returns is handed back to it at the end, so the second run keeps this
        // run's saved lives.
        var dir = Kit.NewRun();
        var l = Lv.Play();
        Host.RunSeconds(0.5f);
        Hit(l);
        Assert.True(l.Death.gameObject.activeSelf && l.Cs.IsHitted);
        Assert.False(l.Cs.IsGameOn || l.Cs.MyAnimator.enabled);
        float y = l.Y;
        Host.RunSeconds(0.5f);
        // While the death menu is up the player does not move.
        Assert.Equal(y, l.Y);
        // A second obstacle while dead costs nothing more: lives fall from 7 to 6 only once.
        Hit(l, "Tree");
        Assert.Equal(6, l.Lives);
        Kit.NewRun(dir);
        Assert.Equal(6, l.Lives);
    }

    [Fact]
    public void ResumeGoesBackToTheCheckPointRewardedOnItsFirstPassOnly()
    {
        Kit.NewRun();
        var l = Lv.Play();
        var cp = Object.FindObjectOfType<CheckPoint>();
        Host.RunSeconds(1);
        Host.TriggerEnter(cp.gameObject, l.Body);
        Assert.Same(cp.transform, l.Cs.RespawnPoint);
        // The first pass adds 10, 50 to 60, and becomes the respawn point.
        Assert.Equal(60, l.Energy);
        Assert.True(l.Said("Checkpoint reached!"));
        // Leaving and entering again gives no more energy.
        Host.TriggerExit(cp.gameObject, l.Body);
        Host.TriggerEnter(cp.gameObject, l.Body);
        Assert.Equal(60, l.Energy);
        Host.RunSeconds(1);
        Hit(l);
        l.Death.Resume();
        Assert.False(l.Death.gameObject.activeSelf);
        Assert.Equal(cp.transform.position.y, l.Y);
        Assert.True(l.Cs.IsGameOn && !l.Cs.IsHitted && !l.Cs.RB.isKinematic && l.Cs.MyAnimator.enabled);
        // After resuming, the body carries the Clignoting tag for about 2 s, during which a rock
        // costs no life, so lives stay at 6 from the earlier hit.
        Assert.Equal("Clignoting", l.Body.tag);
        Hit(l);
        Assert.Equal(6, l.Lives);
        Host.RunSeconds(2.1f);
        Assert.Equal("Player", l.Body.tag);
    }

    [Fact]
    public void ResumeWithNoLifeLeftGoesToTheMainMenuExceptInTheTutorial()
    {
        Kit.NewRun();
        var l = Lv.Play("Tutorial");
        // With no lives left the tutorial still keeps its scene, and Resume puts the player back
        // near height 0.
        l.Db.Lives.NumberOfLives = 0;
        Host.RunSeconds(0.5f);
        l.Death.Resume();
        Host.RunFrames(1);
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Assert.InRange(l.Y, -0.1f, 0.2f);
        l = Lv.Play();
        // In a normal level the hit that takes the last life leaves 0, and Resume then loads
        // MainMenu.
        l.Db.Lives.NumberOfLives = 1;
        Hit(l);
        Assert.Equal(0, l.Lives);
        l.Death.Resume();
        Host.RunFrames(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CollisionObstaclesSendBackWithoutCostInTheTutorialAndHitElsewhere()
    {
        Kit.NewRun();
        var l = Lv.Play("Tutorial");
        var co = l.Body.GetComponent<CollisionObstacles>();
        Host.RunSeconds(1);
        // In the tutorial an Electric hit after 1 s of flight puts the player back at height 0,
        // with no life lost and no death menu.
        Hit(l, "Electric");
        Assert.Equal(0, l.Y);
        Assert.Equal(7, l.Lives);
        Assert.False(l.Death.gameObject.activeSelf);
        l = Lv.Play();
        // A separate Player-tagged object carrying CollisionObstacles, wired to this level's
        // ControlSystem, takes the non-tutorial path: Metal opens the death menu and costs a life.
        co = Lv.Thing("Player").AddComponent<CollisionObstacles>();
        (co.ControlSystem, co.MetalFX) = (l.Cs, l.Fx);
        Host.TriggerEnter(co.gameObject, Lv.Thing("Metal"));
        Assert.True(l.Death.gameObject.activeSelf);
        Assert.Equal(6, l.Lives);
    }

    [Fact]
    public void BoostBreaksBreackablesAndMisteryBoxesAndBurnsEnergyUntilNoneIsLeft()
    {
        Kit.NewRun();
        var l = Lv.Play();
        // Only 3 energy, so the boost runs dry within the checks below.
        l.Energy = 3;
        var crate = Object.FindObjectOfType<Breackable>(); var box = Object.FindObjectOfType<MisteryBox>();
        Host.SetButton("Boost", true);
        Host.RunFrames(2);
        Assert.True(l.Cs.IsBoost);
        Assert.True(l.Cs.JetpackSettings.MyAudioSource.pitch > 1);
        Host.TriggerEnter(crate.gameObject, l.Body);
        Host.TriggerEnter(box.gameObject, l.Body);
        Host.RunFrames(1);
        // Boosting through them destroys both the crate and the mystery box, and costs no life.
        Assert.True(crate == null && box == null);
        Assert.Equal(7, l.Lives);
        // The box leaves a shield pickup whose collider stays off for under 0.6 s, and which comes
        // to rest at height 27.
        var p = GameObject.FindWithTag("ShieldPickup");
        Assert.False(p.GetComponent<CircleCollider2D>().enabled);
        Host.RunSeconds(0.6f);
        Assert.True(p.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(27, p.transform.position.y, 3);
        // By then the 3 units are burnt and the boost has stopped; a second later the engine pitch
        // is back to 1.
        Assert.Equal(0, l.Energy);
        Assert.False(l.Cs.IsBoost);
        Host.RunSeconds(1);
        Assert.Equal(1, l.Cs.JetpackSettings.MyAudioSource.pitch, 2);
        // Without a boost, a crate is an obstacle: it costs a life and is not destroyed.
        crate = Lv.Thing("Crate").AddComponent<Breackable>();
        crate.Fx_Hit = l.Fx;
        Host.TriggerEnter(crate.gameObject, l.Body);
        Host.RunFrames(1);
        Assert.Equal(6, l.Lives);
        Assert.True(crate != null);
    }
}
