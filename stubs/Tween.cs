// Stand-in for the tween kit (iTween): each call moves its value (the alpha or colour of the
// sprites, texts and materials of the object and its children; the scale; the position; the
// volume) to the target over `time` after `delay`, linearly. A tween that starts ends any running
// tween of the same kind on the same object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class iTween
{
    /// <summary>
    /// Only these four ease names exist here, and no tween reads an ease, loop or callback key from
    /// the hash. iTween applies the named ease, easeOutExpo by default, and honours those keys.
    /// </summary>
    public enum EaseType { linear, easeOutElastic, easeOutQuad, easeInCubic }

    class Tween
    {
        public GameObject target;
        public string kind;
        public float start, time;
        public bool begun;
        public Action begin;
        public Action<float> apply;
    }

    static List<Tween> tweens = new List<Tween>();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // A trailing key without a value is dropped here, whereas iTween's Hash logs an error and
        // returns null when given an odd count of arguments.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static float Number(Hashtable h, string key, float fallback) { return h.ContainsKey(key) ? Convert.ToSingle(h[key]) : fallback; }

    static IColored[] Colored(GameObject g)
    {
        return g.transform.Tree().SelectMany(t => t.gameObject.components.OfType<IColored>()).ToArray();
    }

    static void Add(GameObject target, string kind, float delay, float time, Action begin, Action<float> apply)
    {
        if (target == null) return;
        Tween t = new Tween { target = target, kind = kind, start = Time.time + delay, time = time, begin = begin, apply = apply };
        tweens.Add(t);
        if (delay <= 0) Advance(t);
    }

    /// <summary>Moves each tween on; called once a frame by the stand-in's loop.</summary>
    internal static void Step()
    {
        foreach (Tween t in tweens.ToList()) Advance(t);
    }

    static void Advance(Tween t)
    {
        if (!tweens.Contains(t)) return;
        if (t.target == null) { tweens.Remove(t); return; }
        if (!t.begun)
        {
            if (Time.time + 1e-4f < t.start) return;
            tweens.RemoveAll(o => o.begun && o.target == t.target && o.kind == t.kind);
            t.begun = true;
            t.begin();
        }
        float progress = t.time <= 0 ? 1 : Math.Min(1, (Time.time - t.start) / t.time);
        t.apply(progress);
        if (progress >= 1) tweens.Remove(t);
    }

    static void Fade(GameObject target, float alpha, float delay, float time, bool from)
    {
        IColored[] parts = null;
        float[] starts = null, ends = null;
        Add(target, "color", delay, time, () =>
        {
            parts = Colored(target);
            starts = parts.Select(p => from ? alpha : p.color.a).ToArray();
            ends = parts.Select(p => from ? p.color.a : alpha).ToArray();
        }, progress =>
        {
            for (int i = 0; i < parts.Length; i++)
            {
                Color c = parts[i].color;
                c.a = Mathf.Lerp(starts[i], ends[i], progress);
                parts[i].color = c;
            }
        });
    }

    public static void FadeTo(GameObject target, float alpha, float time) { Fade(target, alpha, 0, time, false); }
    public static void FadeTo(GameObject target, Hashtable args)
    {
        Fade(target, Number(args, "alpha", 0), Number(args, "delay", 0), Number(args, "time", 1), false);
    }
    public static void FadeFrom(GameObject target, float alpha, float time) { Fade(target, alpha, 0, time, true); }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        IColored[] parts = null;
        Color[] starts = null;
        Add(target, "color", 0, time, () =>
        {
            parts = Colored(target);
            starts = parts.Select(p => p.color).ToArray();
        }, progress =>
        {
            for (int i = 0; i < parts.Length; i++) parts[i].color = Color.Lerp(starts[i], color, progress);
        });
    }

    static void Scale(GameObject target, Vector3 scale, float delay, float time)
    {
        Vector3 from = Vector3.zero;
        Add(target, "scale", delay, time, () => from = target.transform.localScale,
            progress => target.transform.localScale = from + (scale - from) * progress);
    }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Scale(target, scale, 0, time); }
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        // Only the scale key is read, so a hash giving x, y or z alone fails on the cast. iTween's
        // ScaleTo also takes separate x, y and z values.
        Scale(target, (Vector3)args["scale"], Number(args, "delay", 0), Number(args, "time", 1));
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Vector3 amount = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
        float done = 0;
        Add(target, "move", Number(args, "delay", 0), Number(args, "time", 1), () => { }, progress =>
        {
            target.transform.Translate(amount * (progress - done));
            done = progress;
        });
    }

    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        AudioSource[] sources = null;
        float[] volumes = null, pitches = null;
        Add(target, "audio", 0, time, () =>
        {
            sources = target.GetComponents();
            volumes = sources.Select(s => s.volume).ToArray();
            pitches = sources.Select(s => s.pitch).ToArray();
        }, progress =>
        {
            for (int i = 0; i < sources.Length; i++)
            {
                sources[i].volume = Mathf.Lerp(volumes[i], volume, progress);
                sources[i].pitch = Mathf.Lerp(pitches[i], pitch, progress);
            }
        });
    }

    static AudioSource[] GetComponents(this GameObject g) { return g.components.OfType<AudioSource>().Where(s => !s.destroyed).ToArray(); }
}
