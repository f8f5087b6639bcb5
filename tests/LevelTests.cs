/*
 * Drives level objects through play: the finish line and score panel, scene loading from that
 * panel and from Home, passing markers, chunk and background picks, Randomaizer odds and Enabler
 * zones. Each test begins with Kit.NewRun, and most call Lv.Play next. Score reaches the panel
 * through the Finish's ScoreMenu. Tests move time forward with Host.RunSeconds or RunFrames, then
 * check objects and saved data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
    static ScoreSettings Score() => Object.FindObjectOfType<Finish>().ScoreMenu.GetComponent<ScoreSettings>();
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void FinishStopsTheRunAndShowsTheSavedScore()
    {
        var dir = Kit.NewRun();
        var l = Lv.Play();
        var s = Score(); var f = s.Finish;
        // 1.5 seconds keeps the play time well under a minute.
        Host.RunSeconds(1.5f);
        Host.TriggerEnter(f.gameObject, l.Body);
        Assert.True(f.Crossed && Static.IsPaused);
        Assert.False(l.Cs.IsGameOn || f.InGameMenu.activeSelf || s.gameObject.activeSelf);
        // The altitude is read before the panel shows, and the text is expected to be its whole
        // part plus %, so 37.6 gives 37%.
        int alt = (int)l.Cs.Altitude;
        // The panel, the blur and the frozen body appear a second after crossing, not at once.
        Host.RunSeconds(1);
        Assert.True(s.gameObject.activeSelf && Camera.main.GetComponent<BlurOptimized>().enabled && l.Cs.RB.isKinematic);
        Assert.Equal(alt + "%", s.AltitudeText.text);
        Assert.Equal(1, l.Db.Score.Grade); // under a minute adds nothing, and 0 is lifted to 1
        Assert.Equal(alt, l.Db.Score.BestAltitude);
        Host.RunSeconds(3);
        Assert.True(s.BestAltitudeFX.gameObject.activeSelf);
        (s.NextScene, l.Energy) = ("Tutorial", 20);
        // With the finish crossed, 20 energy is saved as 50 when the next scene loads, as the
        // reload below shows.
        s.SceneLoader();
        Host.RunFrames(1);
        Assert.Equal("Tutorial", Scene);
        Kit.NewRun(dir);
        Assert.Equal((50, alt, 1), (l.Energy, l.Db.Score.BestAltitude, l.Db.Score.Grade));
    }

    [Fact]
    public void GradeGrowsByRoundedMinutesAndTheBestAltitudeIsKeptExceptInTheTutorial()
    {
        Kit.NewRun();
        var l = Lv.Play();
        var s = Score();
        // Hiding and showing the panel makes it recompute from the altitude and play time just
        // set.
        void Show(float alt, int secs)
        {
            s.gameObject.SetActive(false);
            (l.Cs.Altitude, Static.PlayTime) = (alt, secs);
            s.gameObject.SetActive(true);
        }
        // 91 seconds is 1.52 minutes, rounded to 2, and the grade reads 2.
        Show(40, 91);
        Assert.Equal((2, 40, "40%"), (l.Db.Score.Grade, l.Db.Score.BestAltitude, s.BestAltitudeText.text));
        // 130 is capped at 100 in both the best altitude and the shown text, and zero seconds
        // leave the grade at 2.
        Show(130, 0);
        Assert.Equal((2, 100, "100%"), (l.Db.Score.Grade, l.Db.Score.BestAltitude, s.AltitudeText.text));
        // A lower altitude is shown but does not replace the best of 100.
        Show(20, 0);
        Assert.Equal((100, "100%", "20%"), (l.Db.Score.BestAltitude, s.BestAltitudeText.text, s.AltitudeText.text));
        Host.RegisterScene("Tutorial", LevelScenes.BuildWorld); // a score panel under the Tutorial's name
        l = Lv.Play("Tutorial");
        s = Score();
        l.Db.Score.BestAltitude = 10;
        // Under the Tutorial's name, a higher altitude of 60 does not replace the best of 10.
        Show(60, 0);
        Assert.Equal((10, "10%"), (l.Db.Score.BestAltitude, s.BestAltitudeText.text));
    }

    [Fact]
    public void SceneLoaderGoesHomeWithoutTheFinishAndKeepsMoreThan50Energy()
    {
        Kit.NewRun();
        var l = Lv.Play();
        (Score().NextScene, l.Energy) = ("Tutorial", 20);
        // Without the finish crossed, the loader ignores NextScene, goes to MainMenu and leaves
        // energy at 20.
        Score().SceneLoader();
        Host.RunFrames(1);
        Assert.Equal(("MainMenu", 20), (Scene, l.Energy));
        l = Lv.Play();
        var s = Score();
        (s.NextScene, s.Finish.Crossed, l.Energy) = ("Tutorial", true, 80);
        // With the finish marked crossed, NextScene is used and the panel hides at once, and 80
        // energy, being above 50, is kept.
        s.SceneLoader();
        Assert.False(s.gameObject.activeSelf);
        Host.RunFrames(1);
        Assert.Equal(("Tutorial", 80), (Scene, l.Energy));
        // Restart is expected to reload the Tutorial: the old ControlSystem compares equal to null
        // once destroyed, and a new one exists.
        var cs = Object.FindObjectOfType<ControlSystem>();
        Kit.Add<Home>("Home").Restart();
        Host.RunFrames(1);
        Assert.True(Scene == "Tutorial" && cs == null && Object.FindObjectOfType<ControlSystem>() != null);
        Kit.Add<Home>("Home").BackHome();
        Host.RunFrames(1);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void TutorialFinishLoadsTheFirstLevelOrTheMainMenuWithNoLifeLeft()
    {
        Kit.NewRun();
        // With one life left the game moves on to World1-1, and with none it returns to MainMenu,
        // about a second after crossing.
        foreach (var (lives, next) in new[] { (1, "World1-1"), (0, "MainMenu") })
        {
            var l = Lv.Play("Tutorial");
            l.Db.Lives.NumberOfLives = lives;
            Host.TriggerEnter(Object.FindObjectOfType<Finish>().gameObject, l.Body);
            Host.RunSeconds(1.1f);
            Assert.Equal(next, Scene);
        }
    }

    [Fact]
    public void ReachedMarkersFarAboveTellWhoWasPassedOnceAndGoAway()
    {
        Kit.NewRun();
        var l = Lv.Play();
        Reached Mark(float y, string user)
        {
            Reached r = null;
            Host.Build(() =>
            {
                r = Lv.Thing("Friend", y).AddComponent<Reached>();
                var u = Lv.G("UserName", r.transform).AddComponent<TextMesh>();
                u.text = user;
                (r.NameDisplay, r.InfoBox, r.FBManager, r.FX) = (u, l.Picks.MagnetSystem.InfoBox, Lv.G("FB"), l.Fx);
            });
            return r;
        }
        float cam = Camera.main.transform.position.y;
        // A marker 39 above the camera turns itself off while one 41 above stays on, so the cutoff
        // lies between.
        Assert.False(Mark(cam + 39, "Ann").gameObject.activeSelf);
        var ann = Mark(cam + 41, "Ann"); var me = Mark(cam + 45, "me");
        Assert.True(ann.gameObject.activeSelf);
        Host.TriggerEnter(ann.gameObject, l.Body);
        // The user name me gives the high-score message instead of a passed message, and both
        // markers turn off on contact.
        Host.TriggerEnter(me.gameObject, l.Body);
        Assert.False(ann.gameObject.activeSelf || me.gameObject.activeSelf);
        Assert.True(l.Said("You passed Ann!") && l.Said("New high score!"));
        // The effect clone spawned on passing still exists at 15.5 seconds and is gone by 16.5.
        var fx = GameObject.Find(l.Fx.name + "(Clone)");
        Host.RunSeconds(15.5f);
        Assert.True(fx != null);
        Host.RunSeconds(1);
        Assert.True(fx == null);
    }

    [Fact]
    public void LevelBuildingKeepsOneRandomChunkAndOneBackground()
    {
        Kit.NewRun();
        ChunkManager cm = null; BackgroundManager bm = null;
        Host.Build(() =>
        {
            cm = Lv.G("Chunks", null, typeof(SpriteRenderer)).AddComponent<ChunkManager>();
            for (int i = 0; i < 4; i++) Lv.G("Chunk" + i, cm.transform);
            bm = Kit.Add<BackgroundManager>("Backgrounds");
            bm.Backgrounds = Enumerable.Range(0, 3).Select(i => Lv.G("Bg" + i)).ToArray();
        });
        // After one frame only one of the four chunks is left as a child, it is the selected one,
        // and the sprite is fully transparent.
        Host.RunFrames(1);
        Assert.Equal(1, cm.transform.childCount);
        Assert.Same(cm.SelectedChunk, cm.transform.GetChild(0).gameObject);
        Assert.Equal(0, cm.GetComponent<SpriteRenderer>().color.a);
        // The visibility callbacks switch only the selected chunk off and on.
        cm.OnBecameInvisible();
        Assert.False(cm.SelectedChunk.activeSelf);
        cm.OnBecameVisible();
        Assert.True(cm.SelectedChunk.activeSelf);
        // Exactly one of the three backgrounds is active.
        Assert.Single(bm.Backgrounds, b => b.activeSelf);
        Assert.True(bm.Backgrounds[bm.i].activeSelf);
    }

    [Fact]
    public void RandomaizerKeepsItsObjectWithTheOddsOfItsBand()
    {
        Kit.NewRun();
        // Builds 1200 objects of one band and counts those still active after building.
        int Kept(Probability p)
        {
            var rs = new List<Randomaizer>();
            Host.Build(() => { for (int i = 0; i < 1200; i++) { var r = Kit.Add<Randomaizer>("R"); r.MyProbability = p; rs.Add(r); } });
            return rs.Count(r => r.gameObject.activeSelf);
        }
        Assert.Equal(1200, Kept(Probability.Always));
        // The ranges centre on 200, 300, 400 and 600 of 1200, about one in six, four, three and
        // two.
        Assert.InRange(Kept(Probability.HardlyEver), 175, 225);
        Assert.InRange(Kept(Probability.Rare), 255, 345);
        Assert.InRange(Kept(Probability.SomeTimes), 355, 445);
        Assert.InRange(Kept(Probability.Often), 555, 645);
    }

    [Fact]
    public void EnablerSwitchesItsChildrenWhileASpawnerOverlaps()
    {
        Kit.NewRun();
        Enabler e = null;
        Host.Build(() => { e = Lv.Thing("Zone").AddComponent<Enabler>(); for (int i = 0; i < 2; i++) Lv.G("Obstacle", e.transform).SetActive(false); });
        var sp = Lv.Thing("Spawner");
        // A Spawner entering switches every child on, and leaving switches them all off.
        Host.TriggerEnter(e.gameObject, sp);
        Assert.All(e.Elements, g => Assert.True(g.activeSelf));
        Host.TriggerExit(e.gameObject, sp);
        Assert.All(e.Elements, g => Assert.False(g.activeSelf));
        Lv.G("Late", e.transform);
        // Disabling and enabling the zone gathers its children again, so the late child makes 3.
        e.gameObject.SetActive(false);
        e.gameObject.SetActive(true);
        Assert.Equal(3, e.Elements.Length);
    }
}
