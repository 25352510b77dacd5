// Stand-in for the LeanTween tweening library: the tweens the scripts start (move, scale, rotate,
// alpha) run over the engine's frames with their delay, easing, loops and completion calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens sit in one shared list, which hooks onto Engine.frameTick on the first Add. Each tick a
/// tween waits out its delay, then captures its start value, adds the elapsed time and applies an
/// eased fraction. A single run ends at fraction 1, leaves the list and then calls onComplete.
/// Clamp and ping-pong loops run until their owner is destroyed or cancel removes them, so they
/// never complete. For example, with time 2 and ping-pong, at 3 seconds t is 1.5: an odd leg, so
/// fraction 0.5 on the way back.
/// </summary>
public class LTDescr
{
    internal GameObject owner;
    internal float time, delay, passed;
    internal Func<Action<float>> begin;
    internal Action<float> apply;
    internal Func<float, float> ease = t => t;
    internal Action onComplete;
    internal int loop; // 0 once, 1 clamp, 2 ping-pong

    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setLoopPingPong() { loop = 2; return this; }
    public LTDescr setLoopClamp() { loop = 1; return this; }
    public LTDescr setEaseOutCirc() { ease = t => (float)Math.Sqrt(1 - (t - 1) * (t - 1)); return this; }
    public LTDescr setEaseOutQuint() { ease = t => 1 - (float)Math.Pow(1 - t, 5); return this; }
    public LTDescr setEaseInOutQuint() { ease = t => t < 0.5f ? 16 * t * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 5) / 2; return this; }
    public LTDescr setEaseInOutSine() { ease = t => -((float)Math.Cos(Math.PI * t) - 1) / 2; return this; }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static bool hooked;

    static LTDescr Add(GameObject owner, float time, Func<Action<float>> begin)
    {
        if (!hooked)
        {
            hooked = true;
            Engine.frameTick += Update;
        }
        var d = new LTDescr { owner = owner, time = time, begin = begin };
        tweens.Add(d);
        return d;
    }

    static void Update(float dt)
    {
        foreach (var d in tweens.ToList())
        {
            if (!d.owner)
            {
                tweens.Remove(d);
                continue;
            }
            if (d.delay > 0)
            {
                d.delay -= dt;
                if (d.delay > 0) continue;
            }
            d.apply ??= d.begin();
            d.passed += dt;
            float t = d.time > 0 ? d.passed / d.time : 1f;
            if (d.loop == 0)
            {
                d.apply(d.ease(Mathf.Clamp01(t)));
                if (t >= 1f)
                {
                    tweens.Remove(d);
                    d.onComplete?.Invoke();
                }
            }
            else if (d.loop == 1) d.apply(d.ease(t % 1f));
            else d.apply(d.ease((int)t % 2 == 0 ? t % 1f : 1f - t % 1f));
        }
    }

    static Func<Action<float>> Lerp(Func<float> get, float to, Action<float> set) => () =>
    {
        float from = get();
        return t => set(from + (to - from) * t);
    };

    static Func<Action<float>> Lerp(Func<Vector3> get, Func<Vector3> to, Action<Vector3> set) => () =>
    {
        Vector3 from = get(), end = to();
        return t => set(from + (end - from) * t);
    };

    public static LTDescr move(GameObject go, Transform to, float time) =>
        Add(go, time, Lerp(() => go.transform.position, () => to.position, v => go.transform.position = v));

    public static LTDescr moveX(RectTransform rect, float to, float time) =>
        Add(rect.gameObject, time, Lerp(() => rect.anchoredPosition.x, to, x => rect.anchoredPosition = new Vector2(x, rect.anchoredPosition.y)));

    public static LTDescr moveY(RectTransform rect, float to, float time) =>
        Add(rect.gameObject, time, Lerp(() => rect.anchoredPosition.y, to, y => rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, y)));

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, time, Lerp(() => go.transform.localScale, () => to, v => go.transform.localScale = v));

    public static LTDescr scale(RectTransform rect, Vector3 to, float time) => scale(rect.gameObject, to, time);

    public static LTDescr scaleY(GameObject go, float to, float time) =>
        Add(go, time, Lerp(() => go.transform.localScale.y, to, y => go.transform.localScale = new Vector3(go.transform.localScale.x, y, go.transform.localScale.z)));

    public static LTDescr rotateZ(GameObject go, float to, float time) =>
        Add(go, time, Lerp(() => Signed(go.transform.localEulerAngles.z), to, z =>
        {
            Vector3 e = go.transform.localEulerAngles;
            go.transform.localEulerAngles = new Vector3(e.x, e.y, z);
        }));

    static float Signed(float angle) => angle > 180f ? angle - 360f : angle;

    public static LTDescr rotateAround(GameObject go, Vector3 axis, float add, float time) => Add(go, time, () =>
    {
        Quaternion from = go.transform.localRotation;
        return t => go.transform.localRotation = from * Quaternion.AngleAxis(add * t, axis);
    });

    public static LTDescr alpha(RectTransform rect, float to, float time)
    {
        var img = rect.GetComponent<Image>();
        return Add(rect.gameObject, time, Lerp(() => img.color.a, to, a => img.color = new Color(img.color.r, img.color.g, img.color.b, a)));
    }

    public static LTDescr alphaText(RectTransform rect, float to, float time)
    {
        var text = rect.GetComponent<Text>();
        return Add(rect.gameObject, time, Lerp(() => text.color.a, to, a => text.color = new Color(text.color.r, text.color.g, text.color.b, a)));
    }

    public static void cancel(GameObject go) => tweens.RemoveAll(d => d.owner == go);
}
