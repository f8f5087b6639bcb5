// Replacement for LeanTween, written from the game's calls: tweens advanced each frame in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
    easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
    easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
    easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce,
    easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic,
    easeSpring, easeShake, punch, once, clamp, pingPong, animationCurve
}

public class LTRect
{
    public Rect rect;
    public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}

public class LTDescr
{
    public int id;
    internal GameObject target;
    internal bool hasTarget, paused, dead, back, started;
    internal float time, delay, t;
    internal int loops, laps;
    internal bool pingPong;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Func<LTDescr, Action<float>> start;
    internal Action<float> apply;
    Action<float> onFloat;
    Action<Color> onColor;
    Action<Color, object> onColorObj;
    Action<Vector3> onVector3;
    internal Action onComplete;

    internal void F(float v) { onFloat?.Invoke(v); }
    internal void C(Color c) { onColor?.Invoke(c); onColorObj?.Invoke(c, null); }
    internal void V(Vector3 v) { onVector3?.Invoke(v); }

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setOnUpdate(Action<float> a) { onFloat = a; return this; }
    public LTDescr setOnUpdate(Action<Color> a) { onColor = a; return this; }
    public LTDescr setOnUpdate(Action<Color, object> a) { onColorObj = a; return this; }
    public LTDescr setOnUpdateColor(Action<Color> a) { onColor = a; return this; }
    public LTDescr setOnUpdateVector3(Action<Vector3> a) { onVector3 = a; return this; }
    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }
    public LTDescr setLoopPingPong(int n) { pingPong = true; loops = n > 0 ? 2 * n - 1 : -1; return this; }
    public LTDescr setLoopClamp() { pingPong = false; loops = -1; return this; }
}

public class LeanTween
{
    class Runner : MonoBehaviour
    {
        void Update() { Tick(Time.deltaTime); }
    }

    static Runner runner;
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int nextId = 1;

    static void Check()
    {
        if (runner == null) tweens.Clear();
    }

    static LTDescr Add(GameObject go, float time, Func<LTDescr, Action<float>> start)
    {
        Check();
        if (runner == null)
        {
            var host = new GameObject("~LeanTween");
            runner = host.AddComponent<Runner>();
            Object.DontDestroyOnLoad(host);
        }
        var d = new LTDescr { id = nextId++, target = go, hasTarget = go != null, time = time, start = start };
        tweens.Add(d);
        return d;
    }

    static void Kill(LTDescr d) { d.dead = true; tweens.Remove(d); }

    // Completions run, in order, once every tween has made its update of the frame: one may reset what a tween ending beside it wrote.
    static void Tick(float dt)
    {
        var done = new List<LTDescr>();
        foreach (var d in tweens.ToArray())
        {
            if (d.dead || d.paused) continue;
            if (d.hasTarget && d.target == null) { Kill(d); continue; }
            float step = dt;
            if (d.delay > 0f)
            {
                d.delay -= step;
                if (d.delay > 0f) continue;
                step = -d.delay;
                d.delay = 0f;
            }
            if (!d.started) { d.started = true; d.apply = d.start(d); }
            d.t += step;
            bool end = d.t >= d.time - 1e-5f;
            float r = end ? 1f : d.t / d.time;
            d.apply(Ease(d.ease, d.back ? 1f - r : r));
            if (!end || d.dead) continue;
            if (d.loops != 0)
            {
                if (d.loops > 0) d.loops--;
                d.t = Mathf.Max(0f, d.t - d.time);
                if (d.pingPong) d.back = !d.back; else d.laps++;
                continue;
            }
            done.Add(d);
        }
        foreach (var d in done) if (!d.dead) { Kill(d); d.onComplete?.Invoke(); }
    }

    static float Ease(LeanTweenType type, float t)
    {
        string n = type.ToString();
        Func<float, float> f =
            n.EndsWith("Quad") ? x => x * x :
            n.EndsWith("Cubic") ? x => x * x * x :
            n.EndsWith("Quart") ? x => x * x * x * x :
            n.EndsWith("Quint") ? x => x * x * x * x * x :
            n.EndsWith("Sine") ? x => 1f - Mathf.Cos(x * Mathf.PI / 2f) :
            n.EndsWith("Expo") ? x => x <= 0f ? 0f : Mathf.Pow(2f, 10f * (x - 1f)) :
            n.EndsWith("Circ") ? x => 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - x * x)) :
            n.EndsWith("Bounce") ? x => 1f - BounceOut(1f - x) :
            n.EndsWith("Back") ? x => x * x * (2.70158f * x - 1.70158f) :
            n.EndsWith("Elastic") ? x => x <= 0f || x >= 1f ? x : -Mathf.Pow(2f, 10f * (x - 1f)) * Mathf.Sin((x - 1.075f) * 2f * Mathf.PI / 0.3f) :
            (Func<float, float>)null;
        if (f == null)
        {
            switch (type)
            {
                case LeanTweenType.easeSpring: return 1f - (1f - t) * (1f - t) * Mathf.Cos(t * Mathf.PI * 2.5f);
                case LeanTweenType.easeShake: return Mathf.Sin(t * Mathf.PI * 6f) * (1f - t);
                case LeanTweenType.punch: return Mathf.Sin(t * Mathf.PI * 3f) * (1f - t);
                default: return t;
            }
        }
        if (n.StartsWith("easeInOut")) return t < 0.5f ? f(2f * t) / 2f : 1f - f(2f * (1f - t)) / 2f;
        if (n.StartsWith("easeOut")) return 1f - f(1f - t);
        return f(t);
    }

    static float BounceOut(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    static LTDescr Num(GameObject go, float time, Func<float> get, Action<float> set, float to)
    {
        return Add(go, time, d =>
        {
            float a = get();
            return e => { float v = a + (to - a) * e; set?.Invoke(v); d.F(v); };
        });
    }

    static LTDescr Vec(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        return Add(go, time, d =>
        {
            Vector3 a = get();
            return e => { Vector3 v = a + (to - a) * e; set?.Invoke(v); d.V(v); };
        });
    }

    static LTDescr Col(GameObject go, float time, Color from, Color to)
    {
        return Add(go, time, d => e => d.C(from + (to - from) * e));
    }

    public static LTDescr value(GameObject go, float from, float to, float time) { return Num(go, time, () => from, null, to); }
    public static LTDescr value(GameObject go, Vector3 from, Vector3 to, float time) { return Vec(go, time, () => from, null, to); }
    public static LTDescr value(GameObject go, Color from, Color to, float time) { return Col(go, time, from, to); }
    public static LTDescr value(GameObject go, Action<float> update, float from, float to, float time) { return value(go, from, to, time).setOnUpdate(update); }
    public static LTDescr value(GameObject go, Action<Color> update, Color from, Color to, float time) { return value(go, from, to, time).setOnUpdate(update); }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Vec(go, time, () => t.position, v => t.position = v, to);
    }

    public static LTDescr move(RectTransform rt, Vector3 to, float time)
    {
        return Vec(rt.gameObject, time, () => rt.anchoredPosition, v => rt.anchoredPosition = v, to);
    }

    public static LTDescr move(LTRect r, Vector2 to, float time)
    {
        return Vec(null, time, () => new Vector3(r.rect.x, r.rect.y, 0f),
            v => r.rect = new Rect(v.x, v.y, r.rect.width, r.rect.height), to);
    }

    public static LTDescr moveY(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Num(go, time, () => t.position.y, v => { Vector3 p = t.position; t.position = new Vector3(p.x, v, p.z); }, to);
    }

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Vec(go, time, () => t.localPosition, v => t.localPosition = v, to);
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Num(go, time, () => t.localPosition.y, v => { Vector3 p = t.localPosition; t.localPosition = new Vector3(p.x, v, p.z); }, to);
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Vec(go, time, () => t.localScale, v => t.localScale = v, to);
    }

    public static LTDescr scale(RectTransform rt, Vector3 to, float time) { return scale(rt.gameObject, to, time); }

    public static LTDescr scaleX(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Num(go, time, () => t.localScale.x, v => { Vector3 s = t.localScale; t.localScale = new Vector3(v, s.y, s.z); }, to);
    }

    public static LTDescr scaleY(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Num(go, time, () => t.localScale.y, v => { Vector3 s = t.localScale; t.localScale = new Vector3(s.x, v, s.z); }, to);
    }

    static LTDescr Alpha(GameObject go, float to, float time, Func<Color> get, Action<Color> set)
    {
        return Num(go, time, () => get != null ? get().a : 1f, v => { if (set != null) { Color c = get(); c.a = v; set(c); } }, to);
    }

    /// <summary>
    /// With no SpriteRenderer on the object, this stub changes no colour and only reports the
    /// values (rising from 1) through setOnUpdate, whereas LeanTween fades the alpha of the
    /// object's renderer material instead.
    /// </summary>
    public static LTDescr alpha(GameObject go, float to, float time)
    {
        var sr = go.GetComponent<SpriteRenderer>();
        return sr == null ? Alpha(go, to, time, null, null) : Alpha(go, to, time, () => sr.color, c => sr.color = c);
    }

    public static LTDescr alpha(RectTransform rt, float to, float time)
    {
        var img = rt.GetComponent<Image>();
        return img == null ? Alpha(rt.gameObject, to, time, null, null) : Alpha(rt.gameObject, to, time, () => img.color, c => img.color = c);
    }

    public static LTDescr alphaText(RectTransform rt, float to, float time)
    {
        var txt = rt.GetComponent<Text>();
        return txt == null ? Alpha(rt.gameObject, to, time, null, null) : Alpha(rt.gameObject, to, time, () => txt.color, c => txt.color = c);
    }

    static LTDescr Rotate(GameObject go, Vector3 axis, float degrees, float time, bool local)
    {
        Transform t = go.transform;
        return Add(go, time, d =>
        {
            float last = 0f;
            return e =>
            {
                float v = degrees * e, total = d.laps * degrees + v;
                if (local) t.localRotation = t.localRotation * Quaternion.AngleAxis(total - last, axis);
                else t.RotateAround(t.position, axis, total - last);
                last = total;
                d.F(v);
            };
        });
    }

    public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time) { return Rotate(go, axis, degrees, time, false); }
    public static LTDescr rotateAround(RectTransform rt, Vector3 axis, float degrees, float time) { return Rotate(rt.gameObject, axis, degrees, time, false); }
    public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float degrees, float time) { return Rotate(go, axis, degrees, time, true); }

    public static void cancel(GameObject go)
    {
        Check();
        foreach (var d in tweens.ToArray()) if (ReferenceEquals(d.target, go) && d.hasTarget) Kill(d);
    }

    public static void cancel(int id)
    {
        Check();
        foreach (var d in tweens.ToArray()) if (d.id == id) Kill(d);
    }

    public static void pause(GameObject go) { Check(); foreach (var d in tweens) if (d.hasTarget && ReferenceEquals(d.target, go)) d.paused = true; }
    public static void resume(GameObject go) { Check(); foreach (var d in tweens) if (d.hasTarget && ReferenceEquals(d.target, go)) d.paused = false; }

    public static bool isTweening(GameObject go)
    {
        Check();
        return tweens.Exists(d => d.hasTarget && ReferenceEquals(d.target, go) && d.target != null);
    }
}
