/*
 * Drives trap, turret and enemy components in a hosted scene and checks what they do over
 * simulated time. Each test calls Kit.NewRun, builds its objects inside B (a wrapper over
 * Host.Build), then advances time with Run and fires trigger contacts with Touch and Leave before
 * it asserts on positions, active flags, colours and bullet counts. The internal helpers are also
 * imported by WorldTests through using static, so changes to their signatures or defaults affect
 * both files. Objects made with With or Tagged always carry a CircleCollider2D, which lets them
 * take part in trigger contacts. Some tests look for a Random seed whose first roll lands where
 * they need it, then reinitialise with that seed.
 */
using System;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using Object = UnityEngine.Object;
using R = UnityEngine.Random;

public class TrapTests
{
	/// <summary>
	/// Bit for layer 8, the layer Player puts the player on, so masks built from it select the
	/// player.
	/// </summary>
	internal const int Mask = 1 << 8;
	internal static GameObject Go(string n, Transform p = null, params Type[] t) => Kit.Make(n, p, t);
	/// <summary>
	/// Sets the active state first, then marks the object as a prefab, and returns it so calls can
	/// nest; Shot passes false so its template bullet stays inactive.
	/// </summary>
	internal static GameObject P(GameObject g, bool on = true) { g.SetActive(on); Host.MarkPrefab(g); return g; }
	internal static GameObject Fx() => P(Go("Fx", null, typeof(ParticleSystem), typeof(AudioSource)));
	internal static T With<T>(string n, float x = 0, float y = 0) where T : Component { var c = Add<T>(Go(n, null, typeof(CircleCollider2D))); c.transform.position = new Vector3(x, y); return c; }
	internal static GameObject Tagged(string tag, float x = 0, float y = 0) { var g = Go(tag, null, typeof(CircleCollider2D)); g.tag = tag; g.transform.position = new Vector3(x, y); return g; }
	/// <summary>
	/// The ControlSystem is disabled and its body is kinematic, so the player moves only when a
	/// test sets its position or velocity. With shield set, IsShield starts true, and the tests
	/// assert that the first hit is used up on the shield.
	/// </summary>
	internal static ControlSystem Player(float x = 0, float y = 0, bool shield = false)
	{
		var cs = Add<ControlSystem>(Tagged("Player", x, y)); cs.enabled = false; cs.gameObject.layer = 8;
		if (shield) { cs.ShieldSystem = K<ShieldSystem>(); cs.ShieldSystem.ShieldFXOn = Add<ParticleSystem>(Fx()); cs.ShieldSystem.IsShield = true; }
		cs.RB = Add<Rigidbody2D>(cs); cs.RB.isKinematic = true; cs.MyAnimator = Add<Animator>(cs);
		cs.JetpackXmlManager = Add<JetpackXmlManager>(cs); cs.Death = K<Death>(); cs.Death.gameObject.SetActive(false);
		return cs;
	}
	/// <summary>
	/// The clip has 441000 samples at 44100 Hz on one channel, which is ten seconds of audio.
	/// </summary>
	internal static AudioSource Src(GameObject g) { var a = g.AddComponent<AudioSource>(); a.clip = AudioClip.Create("c", 441000, 1, 44100, false); return a; }
	internal static T Add<T>(Object o) where T : Component => G(o).AddComponent<T>();
	/// <summary>
	/// The result is caught through the closure; if Host.Build never invokes f, the caller gets
	/// default(T).
	/// </summary>
	internal static T B<T>(Func<T> f) { T r = default; Host.Build(() => r = f()); return r; }
	internal static T K<T>() where T : Component => Kit.Add<T>(typeof(T).Name);
	/// <summary>
	/// Accepts a GameObject or a Component; any other Object fails on the cast with
	/// InvalidCastException.
	/// </summary>
	internal static GameObject G(Object o) => o as GameObject ?? ((Component)o).gameObject;
	internal static void Run(float s) => Host.RunSeconds(s);
	internal static void Touch(Object a, Object b) => Host.TriggerEnter(G(a), G(b));
	static void Leave(Object a, Object b) => Host.TriggerExit(G(a), G(b));
	internal static bool On(Object o) => G(o).activeSelf;
	/// <summary>
	/// Steps in 0.02 s frames and tests the condition after each one, returning true at the first
	/// frame where it holds; a false result means it never held across the whole span.
	/// </summary>
	internal static bool Seen(Func<bool> c, float s)
	{
		for (float t = 0; t < s; t += 0.02f) { Run(0.02f); if (c()) return true; }
		return false;
	}
	static float Y(Object o) => G(o).transform.position.y;
	/// <summary>
	/// FindGameObjectsWithTag returns only active objects, so the inactive templates made by Shot
	/// are not counted.
	/// </summary>
	static int Bullets => GameObject.FindGameObjectsWithTag("Bullet").Length;
	static GameObject Shot(Type t)
	{
		var b = Tagged("Bullet"); Add<Rigidbody2D>(b).isKinematic = true; var c = b.AddComponent(t);
		// every GameObject field (the effects, TheParent) gets a child of its own
		foreach (var f in t.GetFields()) if (f.FieldType == typeof(GameObject)) f.SetValue(c, Go("Fx", b.transform));
		// The line renderer and end point of a ProjectileLaser are not GameObject fields, so they
		// are set here by hand.
		if (c is ProjectileLaser l) { l.EndPart = Go("End", b.transform).transform; l.MyLineRenderer = Add<LineRenderer>(b); }
		return P(b, false);
	}

	/// <summary>
	/// Timeline: within 0.6 s in range, each turret fires once (2 bullets). An AMP holds both for
	/// more than 3.9 s but less than 4.1 s, then they fire again (4). Once the player has left, no
	/// more shots come, and a Rock contact removes one shot.
	/// </summary>
	[Fact]
	public void TurretsAndTrapsEyesFireAtThePlayerInRangeAndHoldFireUnderAnAmp()
	{
		Kit.NewRun();
		var (eye, fix, p, amp) = B(() =>
		{
			var p = Player(0, 5).gameObject; var amp = Tagged("AMP");
			var eye = With<Eye>("Eye"); eye.Player = p; eye.en = Go("en", eye.transform); eye.LensPos = Go("Lens", eye.en.transform);
			eye.Fx_AMP = Go("AmpFx"); eye.FocusErea = Go("Focus", null, typeof(SpriteRenderer));
			eye.Projectile = Shot(typeof(ProjectileCollision)); eye.ProjectileLifeTime = 20;
			var fix = With<EyeFixed>("EyeFixed", 10); fix.Fx_AMP = Go("AmpFx2"); fix.LensPos = Go("Lens2", fix.transform);
			fix.Projectile = eye.Projectile; fix.LifeTime = 20; fix.Speed = 5;
			return (eye, fix, p, amp);
		});
		// One frame runs before any contact, so the built objects have been updated once before
		// they meet the player.
		Run(0.02f);
		Touch(eye, p); Touch(fix, p);
		Run(0.6f);
		Equal(2, Bullets);
		// The player is straight above the eye at (0,5), and the eye's en has turned to 180°.
		Equal(180, eye.en.transform.eulerAngles.z, 1);
		Equal(1, eye.FocusErea.GetComponent<SpriteRenderer>().color.a, 2);
		var shots = GameObject.FindGameObjectsWithTag("Bullet");
		Touch(eye, amp); Touch(fix, amp);
		True(On(eye.Fx_AMP) && On(fix.Fx_AMP));
		Run(3.9f);
		Equal(2, Bullets);
		// The shots have a lifetime of 20, so they are still alive after about 4.5 s and at least
		// one has flown past y 15.
		Contains(shots, s => Y(s) > 15);
		Run(0.2f);
		Equal(4, Bullets);
		False(On(eye.Fx_AMP) || On(fix.Fx_AMP));
		Leave(eye, p); Leave(fix, p);
		Run(3);
		Equal(4, Bullets);
		Touch(shots[0], Tagged("Rock"));
		Equal(3, Bullets);
	}

	/// <summary>
	/// The player is tagged "Player" and stays only 0.5 s, then leaves; 1.3 s later there is still
	/// no shot, so a charge that is cut short does not fire.
	/// </summary>
	[Fact]
	public void EyeLiserShootsAfterItsChargeButNotOnceThePlayerLeavesNorUnderAnAmp()
	{
		Kit.NewRun();
		var (e, cs, amp) = B(() =>
		{
			var cs = Player(0, 5); var amp = Tagged("AMP");
			var e = With<EyeLiser>("EyeLiser"); e.ControlSystem = cs; e.Player = cs.gameObject; e.Eye = Go("Eye", e.transform);
			e.LensPos = Go("Lens", e.Eye.transform); e.LensPos.transform.localRotation = Quaternion.Euler(0, 0, 90); // its -right then faces the player
			e.Target = Go("Target"); e.Fx_AMP = Go("AmpFx"); e.Fx_Hit = e.LaserContactFX = Fx(); e.HoldProjectile = Mask;
			e.BareParent = Go("BareParent"); e.Bare = Go("Bare", e.BareParent.transform); e.BareSpriteRenderer = Add<SpriteRenderer>(e.Bare);
			e.MyLineRenderer = Add<LineRenderer>(e); e.MyAudioSource = Add<AudioSource>(e);
			return (e, cs, amp);
		});
		Run(0.02f);
		Touch(e, cs);
		Run(0.5f);
		Leave(e, cs);
		Run(1.3f);
		False(e.IsShooting);
		// blinking, the player is fired at but not hit: leaving or an AMP ends the shot with no new charge
		cs.tag = "Clignoting";
		Touch(e, cs);
		Run(1.7f);
		Leave(e, cs);
		False(Seen(() => e.IsShooting, 2.5f));
		Touch(e, cs);
		Run(1.7f);
		Touch(e, amp);
		True(On(e.Fx_AMP));
		// The AMP lasts past 3.9 s, and during it there is no shot and no hit even though the
		// player is still touching.
		False(Seen(() => e.IsShooting || cs.IsHitted, 3.9f));
		// With the normal tag back, the hit lands between 5.4 and 5.6 s after the AMP contact,
		// once the AMP has ended and a new charge has run.
		cs.tag = "Player";
		Run(1.5f);
		False(On(e.Fx_AMP) || cs.IsHitted);
		Run(0.2f);
		True(cs.IsHitted);
		// After the hit, the bar's x scale stays at 0.5 or less for two seconds.
		False(Seen(() => e.Bare.transform.localScale.x > 0.5f, 2));
	}

	[Fact]
	public void LaserDronesAndEmitterHitThePlayerOnlyWhileFiring()
	{
		Kit.NewRun();
		// These laser components run with the global pause flag cleared.
		Static.IsPaused = false;
		var (d, le, cs, cs2) = B(() =>
		{
			var cs = Player(); var cs2 = Player(10, shield: true);
			var d = With<LaserDrones>("Drones"); d.Fx_AMP = new[] { Go("AmpFx") }; d.Fx_Hit = Fx(); d.ControlSystem = cs; d.DelayTime = 1;
			d.Drone1 = Tagged("D1", -3); d.Drone2 = Tagged("D2", 3); d.MyAudioSource = Add<AudioSource>(d); d.MyLineRenderer = Add<LineRenderer>(d);
			d.MyLayerMask = Mask; d.BareBack = Go("BareBack"); Go("Bare", d.BareBack.transform, typeof(SpriteRenderer)); P(d.BareBack);
			var le = With<LaserEmitter>("Emitter", 10, 5); le.Fx_Hit = le.LaserContactFX = Fx(); le.LaserBallFX = Add<ParticleSystem>(le);
			le.Artilary = Go("Art"); le.Player = cs2.gameObject; le.ControlSystem = cs2; le.MyLineRenderer = Add<LineRenderer>(le);
			le.MyAudioSource = Add<AudioSource>(le); le.LifeTime = 1; le.ShootEvery = 2; le.HoldProjectile = Mask;
			le.RayCastStart = le.transform; le.RayCastEnd = Go("E").transform;
			return (d, le, cs, cs2);
		});
		Run(0.1f);
		// the shield takes the firing's one hit
		True(!cs2.IsHitted && !cs2.ShieldSystem.IsShield);
		Run(0.42f);
		cs2.transform.position = new Vector3(20, 0);
		// The first AMP: 0.6 s later the emitter is off and its ball effect has stopped. The
		// emitter belongs to the other player, so its LifeTime of 1 has run out rather than being
		// stopped by the AMP.
		Touch(d, Tagged("AMP"));
		True(On(d.Fx_AMP[0]));
		Run(0.6f);
		False(On(le) || le.LaserBallFX.isPlaying);
		// A second AMP contact; 2 s later the emitter is active again with its effect and line on,
		// which fits ShootEvery = 2.
		Touch(d, Tagged("AMP"));
		Run(2);
		True(On(le) && le.LaserBallFX.isPlaying && le.MyLineRenderer.enabled);
		Run(1.3f);
		False(cs.IsHitted);
		Run(0.2f);
		// The drone's hit on the unshielded player lands between 3.9 and 4.1 s after the second
		// AMP, and its AMP effect is off by then.
		True(cs.IsHitted && !On(d.Fx_AMP[0]));
		// the second AMP's wait resumes the one cycle left
		cs.transform.position = new Vector3(0, 10);
		Run(1.2f);
		True(d.IsLaser);
	}

	static T Ship<T>(float x, Action<T> set) where T : Component
	{
		// The callback runs before the ship is moved to (x, 20), so it sees the ship at the
		// origin.
		var s = With<T>("Ship"); Add<Rigidbody2D>(s).isKinematic = true; set(s); s.transform.position = new Vector3(x, 20); return s;
	}

	/// <summary>
	/// Timeline: the hover ship's main emitter comes on between 2.92 and 3.12 s after contact, with
	/// the ship at about y 8. The shooting ship centres at x 0 and fires between 4.92 and 5.22 s.
	/// An AMP stops both until some point between 3.9 and 4.1 s later. FinishLine and
	/// SpaceshipMutation contacts then change what each ship does.
	/// </summary>
	[Fact]
	public void AlienShipsComeInAttackAndAreStunnedByAnAmp()
	{
		Kit.NewRun();
		Static.IsPaused = false;
		var (s, h, cs, amp) = B(() =>
		{
			var cs = Player(shield: true); var amp = Tagged("AMP");
			var s = Ship<AlienShip>(10, a =>
			{
				a.Player = cs.gameObject; a.ControlSystem = cs; a.Fx_Hit = a.LaserContactFX = Fx(); a.LaserDuration = 0.5f; a.HoldProjectile = Mask;
				a.LaserBall_Fx = Add<ParticleSystem>(a); a.MyAudioSource = Add<AudioSource>(a); a.MyLineRenderer = Add<LineRenderer>(a);
				a.RayCastStart = Go("S", a.transform).transform; a.RayCastEnd = Go("E", a.transform).transform; a.AMPFX = Go("AmpFx");
			});
			var h = Ship<AlienShipHover>(-10, a =>
			{
				a.Player = cs.gameObject; a.MyAudioSource = Add<AudioSource>(a); a.AMPFX = Go("AmpFx2");
				a.MainEmitter = Go("Main"); a.FirstEmitters = new[] { Go("F") }; a.SecondEmitters = new[] { Go("S") };
				foreach (var g in new[] { a.MainEmitter, a.FirstEmitters[0], a.SecondEmitters[0] }) g.SetActive(false);
			});
			return (s, h, cs, amp);
		});
		Run(0.02f);
		Touch(s, cs); Touch(h, cs);
		Run(2.9f);
		False(On(h.MainEmitter));
		Run(0.2f);
		True(On(h.MainEmitter) && On(h.FirstEmitters[0]));
		Equal(8, Y(h), 2);
		Run(1.8f);
		False(s.IsLaser || cs.IsHitted);
		Equal(0, s.transform.position.x, 0);
		Run(0.3f);
		// the shield takes the shot's one hit
		True(s.IsLaser && !cs.IsHitted && !cs.ShieldSystem.IsShield);
		Touch(s, amp); Touch(h, amp);
		False(On(h.MainEmitter) || s.IsLaser);
		False(Seen(() => s.IsLaser || !On(s.AMPFX) || !On(h.AMPFX), 3.9f));
		Run(0.2f);
		True(!On(s.AMPFX) && !On(h.AMPFX) && On(h.MainEmitter));
		// The shield is already spent, so the next shot, which comes within LaserRehersalTime plus
		// 0.1 s, hits the player 0.04 s later.
		True(Seen(() => s.IsLaser, s.LaserRehersalTime + 0.1f));
		Run(0.04f);
		True(cs.IsHitted);
		Touch(s, Tagged("FinishLine"));
		False(Seen(() => s.IsLaser, 3));
		// The mutation turns the first emitters off at once, and the second emitters are on within
		// 2.1 s.
		Touch(h, Tagged("SpaceshipMutation"));
		False(On(h.FirstEmitters[0]));
		Run(2.1f);
		True(On(h.SecondEmitters[0]));
		Touch(h, Tagged("FinishLine"));
		False(On(h.MainEmitter));
		Run(5.1f);
		// After the FinishLine contact, the hover ship ends at x −15 after 5.1 s; it started at x
		// −10.
		Equal(-15, h.transform.position.x, 0);
	}

	static T Em<T>(float x, float y = 0) where T : Component
	{
		// The emitter types share no base type here, so the common fields are set through dynamic;
		// if a type lacks one of these members, the call throws RuntimeBinderException at run
		// time.
		var c = With<T>("Em", x, y); Add<AudioSource>(c); dynamic d = c; d.ShootEvery = 1; d.LifeTime = 3; d.Speed = 2; return c;
	}

	/// <summary>
	/// Ring fires all four of its shots at contact, and the shots' up vectors sum to about zero
	/// (for example 0°, 90°, 180° and 270°). The other emitters, with ShootEvery = 1, have not
	/// fired by 0.5 s but have by 1.2 s.
	/// </summary>
	[Fact]
	public void ProjectileEmittersFireTheirPoolsAndTheProjectilesFlyAndTurnOff()
	{
		Kit.NewRun();
		var (lb, la, nine, ring, wave, p) = B(() =>
		{
			var p = Tagged("Player", 0, 30);
			var lb = Em<ProjectileEmitterLB>(0); lb.ProjectileLBPool = new GameObject[2]; lb.ProjectileLBEnabler = new GameObject[2];
			lb.ProjectileLB = Shot(typeof(ProjectileLB)); lb.LBEnabler = Fx(); lb.MaxSteps = 2; lb.RotEvery = 0.5f;
			var la = Em<ProjectileLaserEmitter>(10); la.Pool = new GameObject[2]; la.Laser = Shot(typeof(ProjectileLaser)); la.Player = p;
			la.Artilary = Go("Art", null, typeof(AudioSource)); la.Bare = Go("Bare", null, typeof(SpriteRenderer));
			var nine = Em<ProjectileNineEmiter>(20, 2); Add<AudioSource>(nine); Add<LineRenderer>(nine).positionCount = 3;
			nine.Pool = new GameObject[2]; nine.Projectile = Shot(typeof(ProjectileNine)); nine.Target = Tagged("Target", 23);
			nine.SecondaryEmitter = Go("Second"); nine.SecondaryEmitter.SetActive(false);
			var ring = Em<RingProjectileEmitter>(30); ring.ProjectileLBPool = new GameObject[4]; ring.ProjectileLB = Shot(typeof(WaveProjectile)); ring.Steps = 4;
			var wave = Em<WaveProjectileEmitter>(40); wave.Bare = Go("WBare", null, typeof(SpriteRenderer));
			wave.ProjectileLBPool = new GameObject[3]; wave.ProjectileLB = ring.ProjectileLB; wave.MaxSteps = 3; wave.Rot = 15;
			return (lb, la, nine, ring, wave, p);
		});
		var rp = ring.ProjectileLBPool;
		Touch(ring, p);
		All(rp, g => True(g.activeSelf));
		True((rp[0].transform.up + rp[1].transform.up + rp[2].transform.up + rp[3].transform.up).magnitude < 1e-3f);
		Run(0.5f);
		Leave(ring, p);
		True(On(lb.ProjectileLBPool[0]) && On(lb.ProjectileLBEnabler[0]) && On(nine.SecondaryEmitter));
		// At 0.5 s the LB emitter's first shot is active, together with its enabler and the nine
		// emitter's secondary emitter, and that shot sits between y −1 and −0.9.
		InRange(Y(lb.ProjectileLBPool[0]), -1, -0.9f);
		False(On(la.Pool[0]) || On(nine.Pool[0]) || On(wave.ProjectileLBPool[0]));
		Run(0.7f);
		True(On(la.Pool[0]) && On(nine.Pool[0]) && On(lb.ProjectileLBPool[1]));
		Equal(1.5f, la.Pool[0].GetComponent<ProjectileLaser>().EndPart.localPosition.y, 2);
		All(wave.ProjectileLBPool, g => True(g.activeSelf));
		// Consecutive wave shots differ by Rot, which is 15°.
		Equal(15, wave.ProjectileLBPool[1].transform.eulerAngles.z - wave.ProjectileLBPool[0].transform.eulerAngles.z, 1);
		True(Vector3.Distance(rp[0].transform.position, ring.transform.position) > 1.5f);
		Run(1);
		True(nine.Pool[0].transform.position.x > 20.2f);
		Equal(0, Y(nine.Pool[0]), 0);
		True(Vector3.Dot(la.Artilary.transform.up, p.transform.position - la.Artilary.transform.position) > 0);
		// Player contacts with the LB and laser shots and Nuke contacts with a wave shot and a
		// ring shot. The LB and wave shots go off at once, and the laser shot goes off within 0.3
		// s.
		Touch(lb.ProjectileLBPool[1], p); Touch(wave.ProjectileLBPool[0], Tagged("Nuke")); Touch(la.Pool[0], p); Touch(rp[0], Tagged("Nuke"));
		False(On(lb.ProjectileLBPool[1]) || On(wave.ProjectileLBPool[0]));
		// The wave projectile keeps its hit effect in a private field, which is read here through
		// reflection.
		var fx = (GameObject)typeof(WaveProjectile).GetField("Fx_DisableClone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wave.ProjectileLBPool[0].GetComponent<WaveProjectile>());
		True(On(fx));
		Run(0.3f);
		False(On(la.Pool[0]));
		// used again after an early hit, a shot keeps its whole LifeTime; the hit's effect goes after 2 s
		Touch(ring, p); Leave(ring, p);
		Run(2);
		True(On(lb.ProjectileLBPool[1]) && On(rp[0]) && On(la.Pool[0]) && !On(fx));
	}

	/// <summary>
	/// The player is at x 5 moving up at speed 1, under the display at y 2.7. The display first
	/// shows a green "1.x s" and turns red "can't make it" by 1 s. The piston reaches y 0 at about
	/// 2.1 s and is back at −2 at about 4.1 s.
	/// </summary>
	[Fact]
	public void PistonCyclesHoldsStillUnderAnAmpAndGoesOnAfterItWhileItsDisplayReadsTheTiming()
	{
		Kit.NewRun();
		var (pi, pd, cs) = B(() =>
		{
			var cs = Player(5);
			var pi = With<Piston>("Piston"); Add<Rigidbody2D>(pi).isKinematic = true; pi.ActionTime = 1; pi.Fx_AMP = Go("AmpFx"); pi.PistonCharge = Go("Charge");
			var pd = With<PistonDisplay>("Display", 5, 2.7f); pd.Player = cs.gameObject; pd.ControlSystem = cs; pd.Display = Add<TextMesh>(pd); Add<Renderer>(pd);
			return (pi, pd, cs);
		});
		cs.RB.velocity = new Vector2(0, 1);
		Touch(pd, cs);
		Run(0.1f);
		Equal(-2, Y(pi), 2);
		Matches(@"^1\.\ds$", pd.Display.text);
		Equal(Color.green, pd.Display.color);
		Run(0.9f);
		Equal(("can't make it", Color.red), (pd.Display.text, pd.Display.color));
		Run(1.1f);
		Equal(0, Y(pi), 1);
		Run(2);
		Equal(-2, Y(pi), 1);
		True(pi.PistonCharge.transform.localScale.y > 0.3f);
		False(On(pd));
		Run(0.4f);
		// The AMP empties the charge at once and keeps the piston at y 0 for 3.9 s; 1.2 s later it
		// is at −2 again with the AMP effect off.
		Touch(pi, Tagged("AMP"));
		True(On(pi.Fx_AMP) && pi.PistonCharge.transform.localScale.y == 0);
		False(Seen(() => Y(pi) != 0, 3.9f));
		Run(1.2f);
		Equal(-2, Y(pi), 1);
		False(On(pi.Fx_AMP));
		// The display is re-armed with the player in contact and then hit, and it turns itself off
		// within one frame.
		cs.transform.position = new Vector3(5, 0); pd.gameObject.SetActive(true); Touch(pd, cs); cs.Hitted();
		Run(0.02f);
		False(On(pd));
	}

	static T Arm<T>(string n, float x) where T : Component
	{
		// The arm is tagged "Arm" and has a kinematic body at the obstacle's x, ready for the
		// obstacle to move it.
		var o = With<T>(n, x); var arm = Tagged("Arm", x); Add<Rigidbody2D>(arm).isKinematic = true;
		dynamic d = o; d.Arm = arm; d.Fx_AMP = new[] { Go("AmpFx") }; d.MyAudioSource = Add<AudioSource>(o);
		return o;
	}

	[Fact]
	public void ArmObstaclesStepOutAndBackAndAnAmpStopsThemUntilItEnds()
	{
		Kit.NewRun();
		var (u, u2, amp) = B(() =>
		{
			var amp = Tagged("AMP");
			var u = Arm<U_Obstacle>("U", 0); u.Delay = 0.5f; u.Iteration = 2;
			var u2 = Arm<U_DoubleObstacle1>("U2", 5); u2.RB = u2.Arm.GetComponent<Rigidbody2D>(); u2.Delay = 0.75f; u2.Speed = 1;
			return (u, u2, amp);
		});
		// With Delay 0.5, the U arm reaches y ≈ 1 by 1.02 s.
		Run(1.02f);
		Equal(1, Y(u.Arm), 1);
		Run(0.23f);
		Touch(u, amp); Touch(u2, amp);
		True(On(u.Fx_AMP[0]) && On(u2.Fx_AMP[0]));
		Run(0.02f);
		float y = Y(u.Arm), y2 = Y(u2.Arm);
		Equal(1, y2, 1);
		Run(3.9f);
		// Both arms stay exactly where they were while the AMP runs.
		Equal((y, y2), (Y(u.Arm), Y(u2.Arm)));
		Run(0.5f);
		// By 4.42 s the AMP has ended. The U arm has risen at least 0.3, the double obstacle is at
		// 2, and a second later it is back at 0.
		False(On(u.Fx_AMP[0]) || On(u2.Fx_AMP[0]) || Y(u.Arm) < y + 0.3f);
		Equal(2, Y(u2.Arm), 1);
		Run(1);
		Equal(0, Y(u2.Arm), 1);
		// turned off and on mid-move, or twice before the delayed Open: a single cycle
		foreach (var o in new Component[] { u, u2, u2 }) { o.gameObject.SetActive(false); o.gameObject.SetActive(true); }
		Run(0.02f);
		y = Y(u.Arm);
		// After the re-enable, the U arm does not move for 0.4 s, which is less than its Delay of
		// 0.5.
		False(Seen(() => Y(u.Arm) != y, 0.4f));
		Run(2.4f);
		Equal(0, Y(u2.Arm), 1);
	}

	[Fact]
	public void WavesPulseTheirRingAndAnAmpSilencesThemForItsTime()
	{
		Kit.NewRun();
		var w = B(() =>
		{
			var w = With<Waves>("Waves"); w.Wave = Go("Wave", w.transform, typeof(LineRenderer)); w.MyWaveSprite = Add<SpriteRenderer>(w.Wave);
			w.WaveCollision = Add<CircleCollider2D>(w.Wave); w.MyAudioSource = Add<AudioSource>(w);
			w.Fx_AMP = new[] { Go("AmpFx") }; w.Delay = 0.5f; w.OneWaveTime = 1; w.WaveMaxSize = 5;
			return w;
		});
		var line = w.Wave.GetComponent<LineRenderer>();
		// At 1 s the first wave is half-way through OneWaveTime, so its scale is 2.5, half of
		// WaveMaxSize 5. The line fades during the last part of the wave and is off with the
		// collider by 1.6 s.
		Run(1);
		True(w.WaveCollision.enabled && line.enabled);
		Equal(2.5f, w.Wave.transform.localScale.x, 1);
		InRange(w.MyWaveSprite.color.a, 0.5f, 0.6f);
		Run(0.46f);
		InRange(line.startColor.a, 0.1f, 0.9f);
		Run(0.14f);
		False(w.WaveCollision.enabled || line.enabled);
		Touch(w, Tagged("AMP"));
		// The AMP clears the sprite's alpha at once and keeps the collider off for more than 3.9 s
		// but less than 4.1 s.
		True(On(w.Fx_AMP[0]) && w.MyWaveSprite.color.a == 0);
		False(Seen(() => w.WaveCollision.enabled, 3.9f));
		Run(0.2f);
		True(w.WaveCollision.enabled && !On(w.Fx_AMP[0]));
		Object.Destroy(w.gameObject);
		Run(0.02f);
		// Unity's overloaded == reports a destroyed component as null, and by then the line
		// renderer has been disabled.
		True(w == null && !line.enabled);
	}

	[Fact]
	public void RotatingDoorMeduseAndMetalHitReactToTheirContacts()
	{
		Kit.NewRun();
		var (door, m, mh, p) = B(() =>
		{
			var p = Tagged("Player");
			var door = With<RotatingDoor>("Door"); Add<AudioSource>(door); door.FX = Fx(); door.Door = Go("Leaf"); door.CloseTime = 1;
			door.DoorRB = Add<Rigidbody2D>(door.Door); door.DoorRB.isKinematic = true; door.DoorAudioSource = Add<AudioSource>(door.Door);
			var m = With<meduse>("Meduse", 20); Add<Rigidbody2D>(m).isKinematic = true; m.Speed = 2; m.DestroyCollisionFX = Fx();
			m.LimitTopRight = Tagged("TR", 50, 50).transform; m.LimitbuttomLeft = Tagged("BL", -50, -50).transform;
			var mh = With<metal_hit>("MetalHit", 30); mh.Sparks_FX = Fx(); mh.Sparks_FX.tag = "Sparks";
			return (door, m, mh, p);
		});
		var hinge = door.GetComponent<CircleCollider2D>();
		Touch(door, p);
		// The door's own collider goes off while it swings, and the leaf is at 270° after 0.6 s.
		False(hinge.enabled);
		Run(0.6f);
		Equal(270, door.DoorRB.rotation, 1);
		Run(2);
		// The modulo accepts a leaf that is back near 0 or just under 360.
		True(door.DoorRB.rotation % 359 < 1);
		True(hinge.enabled);
		True(Vector3.Distance(m.transform.position, new Vector3(20, 0)) > 0.5f);
		Touch(m, Tagged("Nuke"));
		Run(0.02f);
		True(m == null);
		var sparks = GameObject.FindGameObjectsWithTag("Sparks")[0].GetComponent<ParticleSystem>();
		int s = 0;
		// Looks for the first seed whose Range(0, 3) roll is not 0; the first Metal contact then
		// takes that roll with the component's own Probability and plays no sparks.
		do R.InitState(++s); while (R.Range(0, 3) == 0);
		R.InitState(s);
		Touch(mh, Tagged("Metal"));
		mh.Probability = 1;
		// With Probability 1, a Rock contact still plays no sparks, while a Metal contact does.
		Touch(mh, Tagged("Rock"));
		False(sparks.isPlaying);
		Touch(mh, Tagged("Metal"));
		True(sparks.isPlaying);
	}
}
