/*
 * Checks the in-game messages and the tutorial. Player builds a ControlSystem that is disabled, so
 * only its tag, hit flag and rigidbody velocity matter; Thing makes tagged colliders for
 * obstacles; and Box builds an InfoBox with a given number of slots and display time. Triggers are
 * fired directly through Host instead of by physics, so each test decides when a pass starts,
 * stays or ends. The last test loads the Tutorial scene after setting the static TransmetedInfo
 * values that the menu normally leaves behind.
 */
using System.Linq;
using ArabicSupport;
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MessageTutorialTests
{
    /// <summary>
    /// Makes a UI object with a RectTransform and adds the component T to it.
    /// </summary>
    static T Ui<T>(string n, Transform p = null) where T : Component => Kit.Make(n, p, typeof(RectTransform)).AddComponent<T>();

    static ControlSystem Player(float vy)
    {
        var p = Kit.Add<ControlSystem>("Player");
        p.enabled = false; // only its state is read here
        p.gameObject.tag = "Player";
        p.gameObject.AddComponent<BoxCollider2D>();
        p.RB = p.gameObject.AddComponent<Rigidbody2D>();
        // With no gravity, the velocity set here stays what the triggers read.
        p.RB.gravityScale = 0;
        p.RB.velocity = new Vector2(0, vy);
        p.PlayerCollision = p.gameObject;
        return p;
    }

    static GameObject Thing(string tag)
    {
        var g = Kit.Make(tag);
        g.tag = tag;
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    static InfoBox Box(ControlSystem p, int slots, float time)
    {
        var box = Kit.Add<InfoBox>("InfoBox");
        (box.ControlSystem, box.InfoTime, box.hi, box.InfoBoxText, box.InfoBoxRect) = (p, time, new GameObject[slots], new TMP_Text[slots], new RectTransform[slots]);
        // Each slot is a TMP text with an Image child; only hi is filled here, and tests later
        // read InfoBoxText, so the box is expected to fill that array from hi.
        for (int i = 0; i < slots; i++)
        {
            var t = Ui<TMP_Text>("Info" + i);
            t.gameObject.AddComponent<FixTMPTextJS>();
            Ui<Image>("Icon", t.transform);
            box.hi[i] = t.gameObject;
        }
        return box;
    }

    static Commentater Commentater(ControlSystem p)
    {
        var c = Kit.Add<Commentater>("Commentater");
        c.gameObject.AddComponent<BoxCollider2D>();
        (c.ControlSystem, c.CommentText) = (p, Ui<TMP_Text>("Comment"));
        c.CommentText.gameObject.AddComponent<FixTMPTextJS>();
        c.CommentText.gameObject.SetActive(false);
        // Six clips, one per rating; a good rating plays the second one.
        c.AudioClip = Enumerable.Range(0, 6).Select(i => AudioClip.Create("Star" + i, 44100, 1, 44100, false)).ToArray();
        c.MyAudioSource = c.gameObject.AddComponent<AudioSource>();
        return c;
    }

    [Fact]
    public void ANearMissRemarkReachesTheInfoBoxJoinedInArabic()
    {
        Kit.NewRun();
        // Switches the shared language to Arabic; the finally block puts English back so later
        // tests are unaffected.
        LanguageManager.Instance.ChangeLanguage("ar-SA");
        try
        {
            ControlSystem p = null; ContactComment cc = null; InfoBox box = null;
            Host.Build(() =>
            {
                p = Player(5); box = Box(p, 1, 2);
                cc = Kit.Add<ContactComment>("ContactComment");
                cc.gameObject.AddComponent<BoxCollider2D>();
                (cc.ControlSystem, cc.InfoBox) = (p, box);
            });
            Host.RunFrames(1);
            // Leaving the contact zone of a rock while rising at 5 produces a remark.
            Host.TriggerExit(cc.gameObject, Thing("Rock"));
            var shown = box.InfoBoxText[0];
            Assert.True(shown.gameObject.activeSelf);
            // The remark is one of Contact1 to Contact4 run through ArabicFixer; characters at or
            // above U+FE70 are Arabic presentation forms, showing the text was joined for display.
            Assert.Contains(shown.text, Enumerable.Range(1, 4).Select(i => ArabicFixer.Fix(LanguageManager.Instance.GetTextValue("Contact" + i), true, true)));
            Assert.Contains(shown.text, ch => ch >= '\uFE70');
        }
        finally { LanguageManager.Instance.ChangeLanguage("en"); }
    }

    [Fact]
    public void CommentaterRewardsOnlyAPassEnteredAndLeftRising()
    {
        Kit.NewRun();
        ControlSystem p = null; Commentater c = null;
        Host.Build(() => { p = Player(5); c = Commentater(p); c.TheRate = Rate.good; });
        var text = c.CommentText.gameObject;
        // Entering and leaving while rising at 5 with a good rating shows the Star2 text and plays
        // the second clip.
        Host.TriggerEnter(c.gameObject, p.gameObject); Host.TriggerExit(c.gameObject, p.gameObject);
        Assert.True(text.activeSelf);
        Assert.Equal(LanguageManager.Instance.GetTextValue("Star2"), c.CommentText.text);
        Assert.Same(c.AudioClip[1], c.MyAudioSource.clip);
        text.SetActive(false);
        // Entering while not rising doesn't arm the pass, so rising on exit earns nothing.
        p.RB.velocity = Vector2.zero;
        Host.TriggerEnter(c.gameObject, p.gameObject);
        p.RB.velocity = Vector2.up;
        Host.TriggerExit(c.gameObject, p.gameObject);
        Assert.False(text.activeSelf);
        // armed, then the player blinks inside the pass
        Host.TriggerEnter(c.gameObject, p.gameObject);
        // Blinking during the stay cancels the remark, even though the player leaves rising with
        // the Player tag back.
        p.gameObject.tag = "Clignoting";
        Host.TriggerStay(c.gameObject, p.gameObject);
        p.gameObject.tag = "Player";
        Host.TriggerExit(c.gameObject, p.gameObject);
        Assert.False(text.activeSelf);
    }

    [Fact]
    public void Commentary2RemarksOnlyOnFastPassesOfAVisiblePlayerAndHoldsThreeSeconds()
    {
        Kit.NewRun();
        ControlSystem p = null; Commentary2 c = null; InfoBox box = null;
        Host.Build(() =>
        {
            // Rising at 2.9 is below the speed needed; three slots with a 10-second display time.
            p = Player(2.9f); box = Box(p, 3, 10);
            c = Kit.Add<Commentary2>("Commentary2");
            c.gameObject.AddComponent<BoxCollider2D>();
            (c.ControlSystem, c.InfoBox) = (p, box);
        });
        Host.RunFrames(1);
        var tree = Thing("Tree");
        int Shown() => box.hi.Count(h => h.activeSelf);
        Host.TriggerExit(c.gameObject, tree);
        p.RB.velocity = new Vector2(0, 3);
        p.gameObject.tag = "Clignoting";
        // At 3 but blinking: still nothing.
        Host.TriggerExit(c.gameObject, tree);
        Assert.Equal(0, Shown());
        p.gameObject.tag = "Player";
        // Visible and at 3: one remark.
        Host.TriggerExit(c.gameObject, tree);
        Assert.Equal(1, Shown());
        Host.RunSeconds(2.9f);
        // Another pass within three seconds is ignored; after 3.1 s a second remark takes a free
        // slot.
        Host.TriggerExit(c.gameObject, tree);
        Assert.Equal(1, Shown());
        Host.RunSeconds(0.2f);
        Host.TriggerExit(c.gameObject, tree);
        Assert.Equal(2, Shown());
    }

    [Fact]
    public void InfoBoxUsesAFreeSlotElseHoldsTheLatestAndRetries()
    {
        Kit.NewRun();
        ControlSystem p = null; InfoBox box = null;
        // One slot with a 0.5 s display time and the player at rest.
        Host.Build(() => { p = Player(0); box = Box(p, 1, 0.5f); });
        Host.RunFrames(1);
        var slot = box.InfoBoxText[0];
        p.IsHitted = true;
        // Nothing shows while the player is hit, nor for a null message.
        box.CheckAvailability("hit", null);
        p.IsHitted = false;
        box.CheckAvailability(null, null);
        Assert.False(slot.gameObject.activeSelf);
        // While the slot is busy later messages wait, and only the latest, "three", is kept.
        box.CheckAvailability("one", null); box.CheckAvailability("two", null); box.CheckAvailability("three", null);
        Assert.Equal("one", slot.text);
        // By 1.1 s "one" is gone; within another second the held message is retried and shown.
        Host.RunSeconds(1.1f);
        Assert.False(slot.gameObject.activeSelf);
        Host.RunSeconds(1);
        Assert.True(slot.gameObject.activeSelf);
        Assert.Equal("three", slot.text);
    }

    [Fact]
    public void TutorialCountsOnlyTheNextKeyAndAnObstacleSendsThePlayerBackToTheLastOne()
    {
        Kit.NewRun();
        Host.MarkPrefab(TransmetedInfo.JetpackMesh = Kit.Make("Jetpack")); // as the menu leaves it
        (TransmetedInfo.BoostSpeed, TransmetedInfo.TankSize) = (0, 100);
        var tuto = Kit.Load<TutoManager>("Tutorial");
        Host.RunFrames(1);
        Assert.Equal((false, true), (tuto.TiltText.activeSelf, tuto.JoystickText.activeSelf));
        Key k1 = GameObject.Find("Key1").GetComponent<Key>(), k2 = GameObject.Find("Key2").GetComponent<Key>();
        var cs = Static.ControlSystemStatic;
        var body = cs.PlayerCollision;
        var db = cs.JetpackXmlManager.JetpackDB;
        Host.TriggerEnter(k2.gameObject, body); // out of order
        // Touching key 2 first doesn't advance the stage and puts the player back at the respawn
        // point.
        Assert.Equal(0, tuto.Stage);
        Assert.Equal(cs.RespawnPoint.position, cs.transform.position);
        Host.RunSeconds(2.1f); // blinking ends
        Host.TriggerEnter(k1.gameObject, body);
        Assert.Equal(1, tuto.Stage);
        Assert.False(k1.FX1.activeSelf);
        // Key 1 gives 15 energy units, 50 + 15 = 65, shown as +15.
        Assert.Equal("+15", Static.EUStat.AddElement.GetComponent<Text>().text);
        Assert.Equal(65, db.Energy.EnergyUnits);
        Host.RunSeconds(1.1f);
        // About a second later the key's second effect plays.
        Assert.True(k1.FX2.GetComponent<ParticleSystem>().isPlaying);
        var flying = cs.transform.position;
        Host.TriggerEnter(k1.gameObject, body); // already taken: nothing
        Assert.Equal(flying, cs.transform.position);
        db.Lives.NumberOfLives = 0;
        // Hitting a rock with zero lives in the tutorial moves the player back to the last key
        // taken and costs no life; the game stays on and the player blinks for about two seconds.
        Host.TriggerEnter(body, GameObject.FindWithTag("Rock"));
        Assert.Equal(k1.transform.position, cs.transform.position);
        Assert.Equal(0, db.Lives.NumberOfLives);
        Assert.True(cs.IsGameOn);
        Assert.Equal("Clignoting", body.tag);
        Host.RunSeconds(2.1f);
        Assert.Equal("Player", body.tag);
        // No game over: the scene is still the Tutorial.
        Assert.Equal("Tutorial", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
