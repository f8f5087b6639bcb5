/*
 * Drives world, weather, UI and decoration components through the helpers of TrapTests, imported
 * with using static. Sky builds a shared weather scene and stores its parts in instance fields.
 * Rolls are forced either by a probability of 2 or int.MaxValue or by searching for a seed whose
 * first roll is the one wanted. Text checks compare against LanguageManager lookups rather than
 * literal strings.
 */
using System;
using System.Linq;
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;
using R = UnityEngine.Random;
using static TrapTests;

public class WorldTests
{
	/// <summary>
	/// Set by Sky. xUnit makes a new instance of the class for each test, so these fields never
	/// carry over from one test to another.
	/// </summary>
	DayNight dn; Rain rain; ThunderSystem th; FogEffect fog; Broadcast bc; InfoBox ib; GameObject near, far;
	/// <summary>
	/// The 1×1 texture and empty rect give sprites that are used only as identities for equality
	/// checks.
	/// </summary>
	static Sprite Spr() => Sprite.Create(new Texture2D(1, 1), new Rect(), Vector2.zero);
	static GameObject Sr(string n, Transform p = null) => Go(n, p, typeof(SpriteRenderer));
	static GameObject Ui(string n, params Type[] t) => Go(n, null, t.Prepend(typeof(RectTransform)).ToArray());
	static Transform At(float x, float y) => Tagged("At", x, y).transform;

	/// <summary>
	/// Each odds band is a roll range on Range(0, 100) with its EU gain, PU gain and the sprite
	/// shown. For example, i = 5 takes the 6–20 band at roll 20, is hit by the nuke (5 % 3 is 2),
	/// and adds 5 EU with a green Add5 display.
	/// </summary>
	[Fact]
	public void PlantsPayEachOddsBandWhetherTouchedOrNuked()
	{
		Kit.NewRun();
		var (pc, pt, nc, mn, pool) = B(() =>
		{
			var pool = K<Pool>(); pool.EUFXs = new GameObject[0]; pool.PlantsTriggerFX = new GameObject[1]; pool.BonusDisplayFX = new GameObject[2];
			pool.OriginalPlantsTriggerFX = P(Go("PlantFx", null, typeof(SpriteRenderer), typeof(PlantsTriggerFX)), false);
			var bonus = Go("Bonus"); Add<EUBonusFx>(bonus).TextFX = Sr("Text", bonus.transform); pool.OriginalBonusDisplayFX = P(bonus, false);
			var eu = Static.EUStat = K<EUStat>(); eu.enabled = false; eu.TankSize = 100; eu.AddElement = Ui("Add", typeof(Text));
			Static.Pool = pool; var mn = K<MegaNukeSystem>(); mn.enabled = false;
			var pc = With<PlantsContact>("Plants"); pc.MegaNukeSystem = mn; pc.JetpackXmlManager = eu.JetpackXmlManager = Add<JetpackXmlManager>(pool);
			pc.Add1 = Spr(); pc.Add5 = Spr(); pc.Add10 = Spr(); pc.EUColor = Color.green; pc.PUColor = Color.blue;
			var nc = With<NukeCollision>("Nuke"); nc.PlantsContact = pc; var pt = With<PlantsTrigger>("Trigger");
			return (pc, pt, nc, mn, pool);
		});
		Run(0.02f);
		var en = pc.JetpackXmlManager.JetpackDB.Energy;
		var bands = new (int lo, int hi, int eu, int pu, Sprite s)[] { (0, 5, 10, 0, pc.Add10), (6, 20, 5, 0, pc.Add5), (21, 50, 1, 0, pc.Add1),
			(51, 55, 0, 5, pc.Add5), (56, 65, 0, 1, pc.Add1), (66, 99, 0, 0, null) };
		// each band at its low then high roll; plant 4 is a palm trunk; every third plant is hit by the player, the rest by a nuke
		for (int i = 0; i < 12; i++)
		{
			var b = bands[i / 2];
			var palm = Go("Palm", null, typeof(Rigidbody2D));
			var plant = Go("Plant", palm.transform, typeof(BoxCollider2D), typeof(Rigidbody2D)); plant.tag = i == 4 ? "PlantTrunk" : "Plant";
			var body = (i == 4 ? palm : plant).GetComponent<Rigidbody2D>();
			// The first two plants also touch the trigger, whose effect must appear at the palm's
			// position.
			if (i < 2) { palm.transform.position = new Vector3(2, 3 + i); Touch(pt, plant); Run(0.1f); Equal(new Vector3(2, 3 + i), pool.PlantsTriggerFX[0].transform.position); }
			int seed = 0;
			do R.InitState(++seed); while (R.Range(0, 100) != (i % 2 == 0 ? b.lo : b.hi));
			R.InitState(seed);
			// Expected totals after the contact. A band with a PU gain adds it to both Plotonium
			// and the mega-nuke count.
			var before = (en.EnergyUnits + b.eu, en.Plotonium + b.pu, mn.PUCollected + b.pu);
			Touch(i % 3 == 0 ? pc : (Component)nc, plant);
			Equal(before, (en.EnergyUnits, en.Plotonium, mn.PUCollected));
			var shown = pool.BonusDisplayFX.Where(On).Select(x => x.GetComponent<EUBonusFx>().TextFX.GetComponent<SpriteRenderer>()).ToArray();
			if (b.s == null) Empty(shown);
			else Equal((b.s, b.pu > 0 ? 1f : 0), (shown.Single().sprite, shown[0].color.b));
			False(plant.GetComponent<BoxCollider2D>().enabled);
			// The plant's collider turns off, and within 0.2 s its body turns; for plant 4 that is
			// the palm's body.
			True(Seen(() => body.rotation != 0, 0.2f));
			Run(2);
			False(On(pool.PlantsTriggerFX[0]));
		}
	}

	/// <summary>
	/// Builds a camera, a player, two "Lightening" objects at y 5 and y 50, a 60 s day, rain,
	/// thunder, fog and an info box with the given number of message slots, each slot holding an
	/// image child, and wires Broadcast to all of them.
	/// </summary>
	void Sky(int rainP, int fogP, int thunderP, int slots = 1) => Host.Build(() =>
	{
		Add<Camera>(Go("Cam")).tag = "MainCamera";
		var cs = Player();
		near = Tagged("Lightening", 0, 5); far = Tagged("Lightening", 0, 50);
		dn = K<DayNight>(); dn.OneDayTime = 60;
		rain = K<Rain>(); rain.DayNightScript = dn; rain.Probability = rainP; rain.Rain_Fx = Add<ParticleSystem>(rain); rain.RainAudioSource = Add<AudioSource>(rain);
		th = K<ThunderSystem>(); th.DayNightScript = dn; th.ControlSystem = cs; th.Probability = thunderP; th.LighteningAudioSource = Add<AudioSource>(th);
		fog = K<FogEffect>(); fog.DayNight = dn; fog.Probability = fogP;
		fog.FogMat = new Material((Shader)null); fog.GlobeMat = new Material((Shader)null) { color = new Color(0.2f, 0.4f, 0.6f) };
		ib = K<InfoBox>(); ib.ControlSystem = cs; ib.InfoTime = 0.1f; ib.InfoBoxText = new TMP_Text[slots]; ib.InfoBoxRect = new RectTransform[slots];
		ib.hi = Enumerable.Range(0, slots).Select(i => { var t = Ui("Msg", typeof(TMP_Text), typeof(FixTMPTextJS)); Go("Img", t.transform, typeof(RectTransform), typeof(Image)); return t; }).ToArray();
		bc = dn.Broadcast = K<Broadcast>(); bc.DayNight = dn; bc.Rain = rain; bc.Lightening = th; bc.Fog = fog; bc.InfoBox = ib;
	});

	[Fact]
	public void WeatherAndSkyRollTheWeatherAtStartAndReportItInTheInfoBox()
	{
		Kit.NewRun();
		// Range(1, 2) always rolls 1: rain and fog; with NewRun's seed Range(1, int.MaxValue) does not: no thunder.
		Sky(2, 2, int.MaxValue);
		Run(1.4f);
		True(rain.Raining && fog.Foging && !th.Thundering && rain.Rain_Fx.isPlaying);
		// The weather report is still hidden at 1.4 s and appears by 1.6 s.
		False(On(ib.hi[0]));
		Run(0.2f);
		True(On(ib.hi[0]));
		Equal(LanguageManager.Instance.GetTextValue("Shower"), ib.InfoBoxText[0].text);
		Run(8.5f);
		Equal(1, rain.RainAudioSource.volume, 2);
		// After 10.1 s the rain is at full volume and the fog material has taken the globe
		// material's colour.
		Equal(new Color(0.2f, 0.4f, 0.6f, 1), fog.FogMat.color);
	}

	[Fact]
	public void BroadcastReportsEachCombinationOfRainFogAndThunder()
	{
		Kit.NewRun();
		Sky(2, 2, 2, 8);
		Run(0.02f);
		// Bit 0 sets rain, bit 1 fog and bit 2 thunder. Each CheckWeather fills the next slot, so
		// for instance i = 6 (fog and thunder) is expected to read "Overcast".
		for (int i = 0; i < 8; i++) { rain.Raining = (i & 1) != 0; fog.Foging = (i & 2) != 0; th.Thundering = (i & 4) != 0; bc.CheckWeather(); }
		Equal("Clear Shower Overcast Shower Thunder Shower Overcast Stormy".Split().Select(LanguageManager.Instance.GetTextValue), ib.InfoBoxText.Select(t => t.text));
	}

	[Fact]
	public void ThunderSystemFlashesItsNearLightningsOnlyWhileThundering()
	{
		Kit.NewRun();
		Sky(int.MaxValue, int.MaxValue, int.MaxValue);
		Run(0.02f);
		False(On(near) || On(far));
		// While thundering is not rolled, the near lightning stays off for 29 s; once Probability
		// is 2, it flashes within 26 s and is off again 1.2 s later.
		False(Seen(() => On(near), 29));
		th.Probability = 2;
		True(Seen(() => On(near), 26));
		// The far lightning at y 50 stays off while the near one flashes.
		True(th.Thundering && !On(far));
		Run(1.2f);
		False(On(near));
	}

	[Fact]
	public void SunOrMoonFollowsDayNightWhichTurnsOverEachHalfDayAndStarsFallOnlyAtNight()
	{
		foreach (bool night in new[] { false, true })
		{
			Kit.NewRun();
			int seed = 0;
			// Looks for the first seed whose Range(0, 2) roll is 1 exactly when the night case is
			// wanted.
			do R.InitState(++seed); while (R.Range(0, 2) == 1 != night);
			R.InitState(seed);
			var (sun, moon, fs, suns) = B(() =>
			{
				dn = K<DayNight>(); dn.OneDayTime = 10;
				var sun = Add<SunMoonSpawner>(Go("Sun")); sun.IsSun = true; var moon = Add<SunMoonSpawner>(Go("Moon"));
				sun.DayNight = moon.DayNight = dn; sun.MyPrb = moon.MyPrb = Prb.Always;
				// one chance in two each, at their time of day only
				var suns = Enumerable.Range(0, 20).Select(_ => { var s = Add<SunMoonSpawner>(Go("Sun")); s.IsSun = true; s.DayNight = dn; s.MyPrb = Prb.Usually; return s; }).ToArray();
				var fs = With<FallingStar>("Fall", 5, 5); fs.DayNight = dn; fs.Star = Go("Star");
				return (sun, moon, fs, suns);
			});
			Run(0.02f);
			Equal((night, !night, night), (dn.IsNight, On(sun), On(moon)));
			// Twenty suns marked Usually: at night none shows, and by day between 5 and 15 do.
			InRange(suns.Count(On), night ? 0 : 5, night ? 0 : 15);
			Touch(fs, Tagged("MeduseTrigger"));
			Run(0.6f);
			Equal(!night, On(fs.Star));
			Run(4.5f);
			// OneDayTime is 10, so after 5.1 s IsNight has turned over.
			Equal(!night, dn.IsNight);
		}
	}

	[Fact]
	public void AmbientSoundAndMusicPlayOnlyOnTheirRoll()
	{
		Kit.NewRun();
		var a = B(() =>
		{
			var d = K<DayNight>();
			AudioSource A(int p) { var c = K<Ambiant_Sound>(); c.DayNightScript = d; c.Probability = p; return c.MyAmbiantSoundSource = Src(c.gameObject); }
			AudioSource M(int p) { var c = K<Music>(); c.Probability = p; return c.MyAmbiantSoundSource = Src(c.gameObject); }
			// Probability 2 makes the first two play and int.MaxValue keeps the last two silent;
			// the music also drops to volume 0.5.
			var a = new[] { A(2), M(1), A(int.MaxValue), M(int.MaxValue) };
			return a;
		});
		Run(2.1f);
		Equal(new[] { true, true, false, false }, a.Select(s => s.isPlaying));
		Equal(0.5f, a[1].volume, 2);
	}

	[Fact]
	public void DecorationAndAnimationScriptsRunInASceneWithTheirEffects()
	{
		Kit.NewRun();
		Sprite s0 = Spr(), s1 = Spr();
		var (ui, ast, bs, hb, cf, cx, fi, ga, gs, gl, mr, path, rope, rf, ru, ro, sa, sw, wa) = B(() =>
		{
			var ui = Add<AnimUiImage>(Ui("AnimUi", typeof(Image))); ui.Sprites = new[] { s0, s1 };
			var ast = Add<AstroidAnimation>(Go("Astroid", null, typeof(Rigidbody2D))); ast.MinSpeed = ast.MaxSpeed = 0.1f;
			var bs = K<BackgroundScroll>(); bs.Multiplier = 100; var hb = K<HomeBack>(); hb.BackgroundScroll = bs;
			var cf = Add<CommentFX>(Ui("Comment", typeof(TMP_Text))); Src(cf.gameObject); Go("CommentFX", cf.transform, typeof(ParticleSystem));
			var cx = K<CommentatorFX>(); cx.GlowV = Sr("V", cx.transform); cx.GlowH = Sr("H", cx.transform); cx.Glow = Sr("G", cx.transform);
			var fi = Add<FingerFX>(Ui("Finger"));
			var ga = K<GalaxyAnimation>(); ga.Galaxy1 = Go("G1"); ga.Galaxy2 = Go("G2"); ga.StarsTime = 10;
			var gs = K<GeneralSimpleUiJS>(); gs.button = (RectTransform)Ui("Button", typeof(Image)).transform;
			var gl = K<GenericLightening>(); gl.LineRenderer = Add<LineRenderer>(gl); gl.LightningPoints = new[] { Go("A"), Tagged("B", 1, 2) };
			var mr = Add<MeshRendererScript>(Go("Mesh", null, typeof(Renderer))); mr.SortLayer = "fx"; mr.sortingOrder = 7;
			var path = K<Path>(); path.lineRenderer = Add<LineRenderer>(path); path.Arrow = At(0, 0); path.numberOfPoints = 3;
			path.start = Go("Start"); path.middle = Tagged("Mid", 2, 4); path.end = Tagged("End", 4, 0);
			var rope = Add<RopeAnimation>(Go("Rope", null, typeof(HingeJoint2D))); rope.AnimationIntensity = 30;
			var rf = K<RotateArroundForward>(); rf.OneLapTime = 4; var ru = K<RotateArroundUp>(); ru.OneLapTime = 4;
			var ro = Add<RotatedObstacles>(Go("RO", null, typeof(Rigidbody2D))); ro.Speed = 2;
			var sa = Add<SpriteAnimator>(Sr("SA")); sa.Sprites = new[] { s0, s1 }; sa.SwitchTime = 0.3f;
			var sw = K<SwipIcones>(); sw.SwipIcon1 = Ui("Icon", typeof(Image)); sw.SwipIcon1.GetComponent<Image>().color = new Color(1, 1, 1, 0);
			var wa = Add<WaterAnimation>(Sr("Water")); Src(wa.gameObject);
			K<OldGUISlideImageIn>().grumpy = new Texture2D(200, 100); K<PushNotification>(); K<PinkProjectil>();
			return (ui, ast, bs, hb, cf, cx, fi, ga, gs, gl, mr, path, rope, rf, ru, ro, sa, sw, wa);
		});
		Run(0.4f);
		// SwitchTime is 0.3, so by 0.4 s both animators show the second sprite.
		Equal((s1, s1), (ui.GetComponent<Image>().overrideSprite, sa.GetComponent<SpriteRenderer>().sprite));
		True(ast.GetComponent<Rigidbody2D>().rotation > 10 && bs.transform.position.x > 1.5f);
		hb.SendMessage("OnBecameVisible");
		// OnBecameVisible flips the sign of the scroll multiplier, from 100 to −100.
		Equal(-100, bs.Multiplier);
		True(cx.GlowH.transform.localScale.x > 1.5f);
		True(ga.Galaxy1.transform.localEulerAngles.z > 5);
		Equal(new Vector3(1, 2), gl.LineRenderer.GetPosition(1));
		Equal(("fx", 7), (mr.GetComponent<Renderer>().sortingLayerName, mr.GetComponent<Renderer>().sortingOrder));
		// The middle point is the quadratic Bézier at t = 0.5 over (0,0), (2,4) and (4,0): 0.25·0
		// + 0.5·(2,4) + 0.25·(4,0) = (2,2).
		Equal((3, new Vector3(2, 2)), (path.lineRenderer.positionCount, path.lineRenderer.GetPosition(1)));
		True(rope.MyHingeJoint2D.motor.motorSpeed > 0);
		InRange(ru.transform.eulerAngles.y, 20, 50);
		InRange(ro.GetComponent<Rigidbody2D>().rotation, 30, 45);
		Run(0.7f);
		True(cf.GetComponent<AudioSource>().isPlaying && cf.transform.Find("CommentFX").GetComponent<ParticleSystem>().isPlaying);
		// By 1.1 s the commentator effect has destroyed itself, the finger has shrunk back below
		// 1.2 and the rope's motor has reversed.
		True(cx == null && fi.transform.localScale.x < 1.2f && rope.MyHingeJoint2D.motor.motorSpeed < 0);
		Equal(1, sw.SwipIcon1.GetComponent<Image>().color.a, 2);
		True(wa.transform.localScale.x < 0.4f && wa.GetComponent<AudioSource>().volume < 0.3f && wa.GetComponent<SpriteRenderer>().color.a < 0.3f);
		Equal(Color.green, gs.button.GetComponent<Image>().color);
		Run(1.1f);
		False(On(cf));
		InRange(rf.transform.eulerAngles.z, 100, 115);
		Run(3);
		Equal(new Vector2(200, -100), gs.button.anchoredPosition);
		InRange(ast.transform.position.x, -8, 8.2f);
		// turned off and on, each runs one animation again
		fi.gameObject.SetActive(false);
		// Turning the finger off cancels its tweens.
		False(LeanTween.isTweening(fi.gameObject));
		foreach (var c in new Component[] { fi, ga, sa }) { c.gameObject.SetActive(false); c.gameObject.SetActive(true); }
		float z = ga.Galaxy2.transform.localEulerAngles.z;
		Run(0.4f);
		// The modulo wraps the angle, which lets the 12–17° turn over 0.4 s be checked across 360.
		InRange((ga.Galaxy2.transform.localEulerAngles.z - z + 360) % 360, 12, 17);
		Equal(s1, sa.GetComponent<SpriteRenderer>().sprite);
		// the big EU effect hops on to each next element, removing the one it reached
		var big = B(() => { var b = With<BigEuPlantFX>("Big"); b.Elements = new[] { At(1, 0), At(2, 0), At(3, 0) }.Select(t => t.gameObject).ToArray(); b.MyFX = P(Tagged("BigFx")); return b; });
		Touch(big, Tagged("Player"));
		Run(0.45f);
		// The effect reaches the first element and removes it by 0.45 s, sits between x 1.2 and
		// 1.8, and has destroyed itself and the last element by 0.95 s.
		True(big.Elements[0] == null && big.Elements[1] != null);
		InRange(GameObject.FindWithTag("BigFx").transform.position.x, 1.2f, 1.8f);
		Run(0.5f);
		True(GameObject.FindWithTag("BigFx") == null && big.Elements[2] == null);
	}

	[Fact]
	public void LeanTweenPingPongsAndCompletionChainsDriveLampsIconsAndCircles()
	{
		Kit.NewRun();
		var (lamp, glow, ph, dc) = B(() =>
		{
			var lamp = K<EmergencyLamp>(); lamp.MainLamp = Go("Main"); lamp.Glow1 = Sr("G1"); lamp.Glow2 = Sr("G2");
			var glow = Add<GlowyElements>(Sr("Glowy"));
			var ph = K<PhoneIcone>(); ph.SwitchTime = 1;
			ph.Icon1 = Ui("I1", typeof(Image)); ph.Icon2 = Ui("I2", typeof(Image)); ph.Icon3 = Ui("I3", typeof(Image)); ph.Icon4 = Ui("I4", typeof(Image));
			var dc = K<DynamicCircle>(); dc.MoveTime = dc.HoldTime = 1; dc.Chunk1 = Go("C1"); dc.Chunk2 = Go("C2"); dc.Chunk3 = Go("C3");
			dc.Chunk1Target = At(1, 0); dc.Chunk2Target = At(0, 1); dc.Chunk3Target = At(-1, 0);
			return (lamp, glow, ph, dc);
		});
		float A(GameObject g) => g.GetComponent<SpriteRenderer>().color.a;
		// a completion resets what a fade ending in the same frame wrote
		var probe = Sr("Probe");
		LeanTween.scale(probe, Vector3.one, 1).setOnComplete(() => probe.GetComponent<SpriteRenderer>().color = Color.white);
		LeanTween.alpha(probe, 0, 1);
		double[] Icons() => new[] { ph.Icon1, ph.Icon2, ph.Icon3, ph.Icon4 }.Select(i => Math.Round(i.GetComponent<Image>().color.a)).ToArray();
		float X() => dc.Chunk1.transform.position.x;
		Run(0.5f);
		// The lamp's glows fade to 0 by 0.5 s and are back at 1 by 1 s, while the main lamp is at
		// 270°.
		Equal((0, 0), (A(lamp.Glow1), A(lamp.Glow2)));
		Equal(270, lamp.MainLamp.transform.eulerAngles.z, 1);
		Run(0.5f);
		Equal((1, 1, 1), (A(lamp.Glow1), A(lamp.Glow2), A(probe)));
		// The phone lights one icon at a time.
		Equal(new double[] { 1, 0, 0, 0 }, Icons());
		// Chunk 1 reaches x 1 at 1 s, holds there through 2 s, is back near 0 by 3.1 s and returns
		// to 1 by 4.1 s.
		Equal(1, X(), 3);
		Run(1);
		Equal(0, A(glow.gameObject), 2);
		Equal(1, X(), 3);
		Run(1.1f);
		Equal(new double[] { 0, 1, 0, 0 }, Icons());
		True(X() < 0.15f);
		Run(1);
		Equal(new double[] { 0, 0, 0, 1 }, Icons());
		True(A(glow.gameObject) > 0.9f);
		Equal(1, X(), 3);
	}

	[Fact]
	public void ArabicTextIsShownInItsJoinedPresentationForms()
	{
		Kit.NewRun();
		var (t3, tg, tt) = B(() =>
		{
			var t3 = Add<Fix3dTextJS>(Go("3d", null, typeof(TextMesh))); t3.text = "\u0645\u0631\u062D\u0628\u0627 \u0633\u0644\u0627\u0645";
			// With tashkeel off, the output drops the diacritic in the input.
			var tg = Add<FixGUITextJS>(Go("Gui", null, typeof(GUIText))); tg.text = "\u0633\u064E\u0644\u0627\u0645"; tg.tashkeel = false;
			var tt = Add<FixTMPTextJS>(Go("Tmp", null, typeof(TMP_Text)));
			return (t3, tg, tt);
		});
		Run(0.02f);
		// meem init, reh fin, hah init, beh med, alef fin; seen init, lam-alef fin, meem iso; reversed for a left-to-right renderer.
		Equal("\uFEE1\uFEFC\uFEB3 \uFE8E\uFE92\uFEA3\uFEAE\uFEE3", t3.GetComponent<TextMesh>().text);
		Equal("\uFEE1\uFEFC\uFEB3", tg.GetComponent<GUIText>().text);
		// Latin text sent through Initialise comes out unchanged.
		tt.SendMessage("Initialise", "Level 12");
		Equal("Level 12", tt.GetComponent<TMP_Text>().text);
	}
}
