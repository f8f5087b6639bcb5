// The host playing a level: 2D trigger contacts for the player, a player's input, and what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Runs a loaded level without a physics engine. Each frame it sets simulated input, steps one
/// frame, sends the trigger callbacks itself and logs what changed.
/// </summary>
public static class LevelSession
{
    /// <summary>
    /// Seconds of real, unscaled time allowed per scene before Play gives up.
    /// </summary>
    const float TimeLimit = 60;
    // Every tag the game's objects carry, so that every collider can be found.
    static readonly string[] Tags = { "Untagged", "Player", "Clignoting", "Sweeping", "MHS", "Rock", "Tree", "Metal", "Electric", "Projectile",
        "EU", "BigEU", "MagnetPickup", "ShieldPickup", "AMPPickup", "MegaNukePickup", "SpinPickup", "Plant", "PlantTrunk", "CheckPoint",
        "FinishLine", "AMP", "Nuke", "Lightening", "Spawner", "MeduseTrigger", "SpaceshipMutation" };
    /// <summary>
    /// Tags that Pilot steers around once the player has been hit.
    /// </summary>
    static readonly string[] Hazards = { "Rock", "Tree", "Metal", "Electric" };
    /// <summary>
    /// The pairs found on the previous call, compared with the new ones to choose between enter,
    /// stay and exit.
    /// </summary>
    static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
    /// <summary>
    /// The objects behind the other colliders found on the last call; Pilot steers by them, and
    /// Play picks the objects it watches from them.
    /// </summary>
    static GameObject[] others = new GameObject[0];

    // The physics engine's part: the player's colliders against every other enabled one, as circles and boxes.
    public static void DeliverContacts()
    {
        var player = Static.Player;
        var now = new HashSet<(GameObject, GameObject)>();
        // With no active player the new set stays empty, so every earlier pair gets an exit.
        if (player != null && player.activeInHierarchy)
        {
            var root = player.transform;
            var mine = player.GetComponentsInChildren<Collider2D>().Where(c => c.enabled).ToArray();
            // Only objects outside the player's root count, and each one gives only its first
            // enabled Collider2D; an object whose colliders are all disabled drops out of others.
            var theirs = Tags.SelectMany(GameObject.FindGameObjectsWithTag).Distinct().Where(g => g.transform.root != root)
                .Select(g => g.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled)).Where(c => c != null).ToArray();
            others = theirs.Select(c => c.gameObject).ToArray();
            // Every player collider is tested against every other collider, so the cost grows with
            // the product of the two counts.
            foreach (var a in mine) foreach (var b in theirs) if (Overlap(a, b)) now.Add((a.gameObject, b.gameObject));
        }
        // Exits are sent before any enter or stay.
        foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray()) Host.TriggerExit(pair.Item1, pair.Item2);
        foreach (var pair in now)
            if (touching.Contains(pair)) Host.TriggerStay(pair.Item1, pair.Item2); else Host.TriggerEnter(pair.Item1, pair.Item2);
        touching = now;
    }

    /// <summary>
    /// The centre is the collider's offset in world space. A circle's radius is scaled by its
    /// larger absolute axis scale, so radius 0.5 at scale (2, 1) gives 1. A box gives half its
    /// scaled size, so the 40 by 1 finish gives (20, 0.5), and the box stays axis-aligned. Any
    /// other collider counts as a point.
    /// </summary>
    static (Vector2 centre, float radius, Vector2 half) Shape(Collider2D c)
    {
        var s = c.transform.lossyScale;
        Vector2 centre = c.transform.TransformPoint(c.offset);
        if (c is CircleCollider2D circle) return (centre, circle.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)), Vector2.zero);
        var box = c as BoxCollider2D;
        return (centre, 0, box == null ? Vector2.zero : new Vector2(Mathf.Abs(box.size.x * s.x), Mathf.Abs(box.size.y * s.y)) / 2);
    }

    // A rounded box (both half-sizes added) against a point: covers circle/circle, circle/box and box/box.
    static bool Overlap(Collider2D a, Collider2D b)
    {
        var (ca, ra, ha) = Shape(a);
        var (cb, rb, hb) = Shape(b);
        // d is clamped into the summed box, and whatever is left over must fit within the summed
        // radii. For the player circle (radius 0.5) at (0, 30.8) against the finish box (half-size
        // (20, 0.5)) at (0, 30): d is (0, 0.8), inside is (0, 0.5), and the leftover 0.3 is at
        // most 0.5, so they touch. At (0, 10) the leftover is 19.5.
        Vector2 h = ha + hb, d = ca - cb, inside = new Vector2(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y));
        return (d - inside).magnitude <= ra + rb;
    }

    /// <summary>
    /// Times are game time since the scene began, so they stand still while the time scale is zero.
    /// </summary>
    static void Say(string text) => Console.WriteLine("  [" + (Time.time - levelStart).ToString("0.0") + "s] " + text);
    static float levelStart;

    // Flies the loaded level (and the one its finish loads) until the score menu shows or time runs out, then goes home.
    public static void Play()
    {
        // Waits up to 100 frames for the level's Static to appear before starting.
        for (int i = 0; i < 100 && Object.FindObjectOfType<Static>() == null; i++) Host.RunFrames(1);
        string scene = null;
        // deathShown is -1 while no death menu is up; otherwise it holds the unscaled time the
        // menu appeared.
        float began = 0, report = 0, deathShown = -1, energy = 0, plutonium = 0, lastY = 0;
        int hits = 0;
        bool shield = false;
        Transform respawn = null;
        var shown = new Dictionary<TMP_Text, string>();
        var watch = new Dictionary<GameObject, string>();
        ScoreSettings score = null;
        while (true)
        {
            var name = SceneManager.GetActiveScene().name;
            var cs = Static.ControlSystemStatic;
            // A new scene name resets the per-scene state. A scene with no Static or control
            // system, such as the main menu, ends the loop.
            if (name != scene)
            {
                if (Object.FindObjectOfType<Static>() == null || cs == null) break;
                (scene, began, levelStart, report, hits, respawn, deathShown) = (name, Time.unscaledTime, Time.time, 0, 0, null, -1);
                var finish = Object.FindObjectOfType<Finish>();
                // The tutorial's Finish has no score menu, so score stays null and that run ends
                // by the time limit or by a change to a scene without Static.
                score = finish.ScoreMenu == null ? null : finish.ScoreMenu.GetComponent<ScoreSettings>();
                Console.WriteLine("== " + name + ": finish line at " + finish.transform.position.y + ", lives " + Db.Lives.NumberOfLives + ", energy " + Db.Energy.EnergyUnits);
                (energy, plutonium, lastY, touching) = (Db.Energy.EnergyUnits, Db.Energy.Plotonium, cs.transform.position.y, new HashSet<(GameObject, GameObject)>());
                watch.Clear();
                shown.Clear();
            }
            if (Time.unscaledTime - began > TimeLimit) { Console.WriteLine("  time limit reached"); break; }
            // Once the player has been hit, Pilot also steers away from hazards.
            Pilot(cs, hits > 0);
            Host.RunFrames(1);
            // Contacts are sent once per frame, after that frame has run.
            DeliverContacts();
            // If the frame changed the scene, the reports are skipped and the next pass resets the
            // state.
            if (SceneManager.GetActiveScene().name != scene || cs == null) continue;

            // A message line is logged when it shows or its text changes, and it is forgotten once
            // hidden so that the same text logs again next time.
            foreach (var slot in Messages())
                if (slot.gameObject.activeInHierarchy && (!shown.TryGetValue(slot, out var last) || last != slot.text)) { shown[slot] = slot.text; Say("message: " + slot.text); }
                else if (!slot.gameObject.activeInHierarchy) shown.Remove(slot);
            // Only increases are logged; drops just update the stored values.
            if (Db.Energy.EnergyUnits > energy) Say("energy +" + (Db.Energy.EnergyUnits - energy) + " -> " + Db.Energy.EnergyUnits);
            if (Db.Energy.Plotonium > plutonium) Say("plutonium +" + (Db.Energy.Plotonium - plutonium) + " -> " + Db.Energy.Plotonium);
            (energy, plutonium) = (Db.Energy.EnergyUnits, Db.Energy.Plotonium);
            // Breakables, boxes, turrets and plants are watched from the first time
            // DeliverContacts finds them, and each later change of state is logged.
            foreach (var g in others.Where(g => !watch.ContainsKey(g) && (g.GetComponent<Breackable>() || g.GetComponent<MisteryBox>() || g.GetComponent<Eye>() || g.CompareTag("Plant"))))
                watch[g] = State(g);
            foreach (var g in watch.Keys.ToArray())
                if (State(g) != watch[g]) Say(g.name + ": " + (watch[g] = State(g)));
            // Turning on logs "shield on", and turning off is logged as a hit the shield absorbed.
            if (cs.ShieldSystem.IsShield != shield) Say((shield = cs.ShieldSystem.IsShield) ? "shield on" : "the shield absorbs a hit");
            if (cs.RespawnPoint != respawn)
            {
                // The first point set after a scene starts is stored without a log, since respawn
                // starts as null.
                if (respawn != null) Say("respawn point now " + cs.RespawnPoint.name + " (y " + cs.RespawnPoint.position.y + ")");
                respawn = cs.RespawnPoint;
            }
            var y = cs.transform.position.y;
            // A fall of more than 1 unit in one frame while no death menu is up counts as a hit;
            // for example lastY 40 and y 32.
            if (y < lastY - 1 && deathShown < 0) { hits++; Say("sent back to y " + y.ToString("0.0")); }
            lastY = y;
            // The death menu counts as one hit when it appears. One unscaled second later Resume
            // is clicked by name and lastY is read again, so the jump back is not counted as a
            // fall.
            if (cs.Death.gameObject.activeSelf && deathShown < 0)
            {
                hits++;
                deathShown = Time.unscaledTime;
                Say("HIT at y " + y.ToString("0.0") + ": death menu shows, lives " + Db.Lives.NumberOfLives);
            }
            else if (deathShown >= 0 && Time.unscaledTime - deathShown >= 1)
            {
                Say("press Resume");
                Host.Click(cs.Death.transform.Find("Resume").GetComponent<Button>());
                deathShown = -1;
                lastY = cs.transform.position.y;
                Say("back at y " + lastY.ToString("0.0") + ", lives " + Db.Lives.NumberOfLives);
            }
            // report starts at 0, so the first frame reports and then every 3 game seconds after
            // that.
            if (Time.time - levelStart >= report)
            {
                report += 3;
                Say("altitude " + cs.Altitude.ToString("0") + "% (y " + y.ToString("0.0") + "), energy " + Db.Energy.EnergyUnits + ", lives " + Db.Lives.NumberOfLives
                    + ", oxygen " + Object.FindObjectOfType<Static>().ElapsedTime + (cs.IsBoost ? ", boosting" : ""));
            }
            // The score menu becoming active ends the run.
            if (score != null && score.gameObject.activeInHierarchy)
            {
                Say("score menu: altitude " + score.AltitudeText.text + ", best " + score.BestAltitudeText.text + ", lives " + score.LivesText.text
                    + ", plutonium " + score.PlotoniumText.text + ", grade " + score.GradeText.text);
                break;
            }
        }
        GoHome(score);
    }

    /// <summary>
    /// A destroyed object compares equal to null and reads as "smashed". A turret reports being
    /// stunned before locking on. Anything else is "standing" while any of its colliders is
    /// enabled, otherwise "shaken".
    /// </summary>
    static string State(GameObject g) => g == null ? "smashed" : g.GetComponent<Eye>() is Eye eye
        ? (eye.Fx_AMP.activeSelf ? "turret stunned by the AMP" : eye.Trigerred ? "turret locks on" : "turret idle")
        : g.GetComponents<Collider2D>().Any(c => c.enabled) ? "standing" : "shaken";

    /// <summary>
    /// The save database, reached through the static control system.
    /// </summary>
    static JetpackDatabase Db => Static.ControlSystemStatic.JetpackXmlManager.JetpackDB;

    static IEnumerable<TMP_Text> Messages()
    {
        var box = Object.FindObjectOfType<InfoBox>();
        // Empty message slots are skipped, and the Commentater's text is added when one exists.
        var texts = box == null ? new TMP_Text[0] : box.InfoBoxText.Where(t => t != null);
        var comment = Object.FindObjectOfType<Commentater>();
        return comment == null ? texts : texts.Append(comment.CommentText);
    }

    // A player's thumbs: steer back to the middle, around hazards once hit, and boost into breakables.
    static void Pilot(ControlSystem cs, bool careful)
    {
        Vector3 me = cs.transform.position;
        float target = 0;
        bool boost = false;
        foreach (var g in others.Where(g => g != null && g.activeInHierarchy))
        {
            Vector3 at = g.transform.position;
            float dx = at.x - me.x, dy = at.y - me.y;
            // Only objects from 0.5 below to 5 above the player are considered.
            if (dy < -0.5f || dy > 5) continue;
            if ((g.GetComponent<Breackable>() != null || g.GetComponent<MisteryBox>() != null) && Mathf.Abs(dx) < 1.5f && dy < 3) boost = true;
            // The last hazard found within 2.5 sideways decides the target: a rock at x 1 with the
            // player at 0 gives dx 1 and a target of -2.
            if (careful && Hazards.Contains(g.tag) && Mathf.Abs(dx) < 2.5f) target = at.x + (dx > 0 ? -3 : 3);
        }
        // The input is half the distance to the target, clamped to [-1, 1]: from x 0 to -2 it
        // gives -1, and from 0.5 to 0 it gives -0.25.
        Host.SetAxis("Horizontal", Mathf.Clamp((target - me.x) / 2, -1, 1));
        Host.SetButton("Boost", boost);
    }

    // The score menu's Home button, or pause and the pause menu's Home when the level did not end.
    static void GoHome(ScoreSettings score)
    {
        // Inputs are released so that nothing keeps steering.
        Host.SetButton("Boost", false);
        Host.SetAxis("Horizontal", 0);
        if (SceneManager.GetActiveScene().name == "MainMenu") return;
        var st = Object.FindObjectOfType<Static>();
        Host.RunSeconds(1);
        // If the level did not end, Pause opens the pause menu and its Home button is used;
        // otherwise the score menu's own Home is used.
        if (score == null || !score.gameObject.activeInHierarchy)
        {
            Console.WriteLine("  press Pause");
            Host.Click(st.InGameUI.transform.Find("Pause").GetComponent<Button>());
        }
        var menu = score != null && score.gameObject.activeInHierarchy ? score.gameObject : st.PauseMenu;
        Console.WriteLine("  press Home");
        Host.Click(menu.transform.Find("Home").GetComponent<Button>());
        // Waits up to 250 frames for the main menu to load.
        for (int i = 0; i < 250 && SceneManager.GetActiveScene().name != "MainMenu"; i++) Host.RunFrames(1);
        Console.WriteLine("== " + SceneManager.GetActiveScene().name);
    }
}
