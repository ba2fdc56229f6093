// Stand-in for the DOTween library: a small working tween engine (DOMove, DOMoveX, DOMoveY, DOPath,
// DOTween.To, SetEase, OnComplete) stepped by the engine's frame loop in scaled time.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary> Reads the tweened value. </summary>
    public delegate T DOGetter<out T>();

    /// <summary> Writes the tweened value. </summary>
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary> Options of a path tween; imported by callers, carries nothing here. </summary>
    public struct PathOptions
    {
    }
}

namespace DG.Tweening
{
    /// <summary> Called when a tween ends. </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// Easing curves. Only the ones the game uses; a tween that is given none uses OutQuad, like
    /// DOTween's default.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        InCubic,
    }

    /// <summary> How a path runs through its points. </summary>
    public enum PathType
    {
        CatmullRom,
    }

    /// <summary> Orientation mode of a path; orientation is not applied here. </summary>
    public enum PathMode
    {
        Full3D = 1,
    }

    /// <summary>
    /// A running tween. It starts on its first step (reading its start value then), advances by
    /// the frame's scaled delta time, and on its last step writes exactly its end value and calls
    /// its OnComplete callback.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal bool killed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        /// <summary> The Unity object the tween moves; when it is destroyed the tween is dropped. </summary>
        internal UnityEngine.Object target;
        internal bool hasTarget;

        /// <summary> Reads the start value. </summary>
        internal abstract void Startup();

        /// <summary> Writes the value at eased progress t (0..1); t == 1 writes the end value exactly. </summary>
        internal abstract void Apply(float t);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InCubic:
                    return t * t * t;
                default:
                    return -t * (t - 2f);
            }
        }
    }

    /// <summary> A tween of one value from its start to an end value. </summary>
    public class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float> apply;

        internal Tweener(Action startup, Action<float> apply)
        {
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Apply(float t)
        {
            apply(t);
        }
    }

    /// <summary> Settings chained on a tween. </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary> Tween shortcuts on Transform. </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(
                () => from = target.position,
                t => target.position = t >= 1f ? endValue : from + (endValue - from) * t),
                target, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(
                () => from = target.position.x,
                t =>
                {
                    Vector3 p = target.position;
                    p.x = t >= 1f ? endValue : from + (endValue - from) * t;
                    target.position = p;
                }),
                target, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(
                () => from = target.position.y,
                t =>
                {
                    Vector3 p = target.position;
                    p.y = t >= 1f ? endValue : from + (endValue - from) * t;
                    target.position = p;
                }),
                target, duration);
        }

        /// <summary>
        /// Moves along a path that starts at the transform's position when the tween starts and runs
        /// through every given point, at constant speed along the path's length: a CatmullRom curve
        /// through the points, each segment sampled `resolution` times. The mode and the gizmo colour
        /// change nothing here.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] samples = null;
            float[] lengths = null;
            return DOTween.Add(new Tweener(
                () =>
                {
                    // A point equal to the one before it (the callers pass the start again) adds nothing.
                    var points = new List<Vector3> { target.position };
                    foreach (Vector3 p in path)
                    {
                        if ((p - points[points.Count - 1]).sqrMagnitude > 1e-10f)
                        {
                            points.Add(p);
                        }
                    }
                    samples = SamplePath(points, Math.Max(1, resolution));
                    lengths = new float[samples.Length];
                    for (int i = 1; i < samples.Length; i++)
                    {
                        lengths[i] = lengths[i - 1] + (samples[i] - samples[i - 1]).magnitude;
                    }
                },
                t => target.position = t >= 1f ? samples[samples.Length - 1] : PointAt(samples, lengths, t)),
                target, duration);
        }

        private static Vector3[] SamplePath(List<Vector3> points, int resolution)
        {
            var samples = new List<Vector3> { points[0] };
            for (int i = 0; i < points.Count - 1; i++)
            {
                Vector3 p0 = points[Math.Max(i - 1, 0)];
                Vector3 p1 = points[i];
                Vector3 p2 = points[i + 1];
                Vector3 p3 = points[Math.Min(i + 2, points.Count - 1)];
                for (int s = 1; s <= resolution; s++)
                {
                    float u = (float)s / resolution;
                    samples.Add(s == resolution ? p2 : CatmullRom(p0, p1, p2, p3, u));
                }
            }
            return samples.ToArray();
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float u)
        {
            float u2 = u * u;
            float u3 = u2 * u;
            return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * u2 + (p1 * 3f - p0 - p2 * 3f + p3) * u3) * 0.5f;
        }

        private static Vector3 PointAt(Vector3[] samples, float[] lengths, float t)
        {
            float total = lengths[lengths.Length - 1];
            if (total <= 0f)
            {
                return samples[samples.Length - 1];
            }
            float d = Math.Max(0f, Math.Min(1f, t)) * total;
            for (int i = 1; i < samples.Length; i++)
            {
                if (d <= lengths[i])
                {
                    float seg = lengths[i] - lengths[i - 1];
                    float f = seg > 0f ? (d - lengths[i - 1]) / seg : 1f;
                    return samples[i - 1] + (samples[i] - samples[i - 1]) * f;
                }
            }
            return samples[samples.Length - 1];
        }
    }

    /// <summary>
    /// The tween list and its stepper. Tweens made during a frame take their first step in that
    /// frame's ManualUpdate; tweens made inside ManualUpdate (in an OnComplete) in the next one.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        /// <summary> Tweens a float from the getter's value (read when the tween starts) to endValue. </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return Add(new Tweener(
                () => from = getter(),
                t => setter(t >= 1f ? endValue : from + (endValue - from) * t)),
                null, duration);
        }

        internal static T Add<T>(T tween, UnityEngine.Object target, float duration) where T : Tween
        {
            tween.duration = Math.Max(0f, duration);
            tween.target = target;
            tween.hasTarget = !ReferenceEquals(target, null);
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Steps every tween by deltaTime (scaled time). Called by the engine's frame loop once per
        /// frame, after physics.
        /// </summary>
        public static void ManualUpdate(float deltaTime)
        {
            Tween[] current = tweens.ToArray();
            foreach (Tween tween in current)
            {
                if (tween.killed)
                {
                    continue;
                }
                if (tween.hasTarget && tween.target == null)
                {
                    tween.killed = true;
                    continue;
                }
                try
                {
                    Step(tween, deltaTime);
                }
                catch (Exception e)
                {
                    // A failing tween or callback is logged and dropped; the others go on.
                    tween.killed = true;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        /// <summary> Drops every tween without completing it (the engine's reset). </summary>
        public static void KillAll()
        {
            tweens.Clear();
        }

        private static void Step(Tween tween, float deltaTime)
        {
            if (!tween.started)
            {
                tween.started = true;
                tween.Startup();
            }
            tween.elapsed += deltaTime;
            bool done = tween.elapsed >= tween.duration;
            float t = done ? 1f : Tween.Evaluate(tween.ease, tween.elapsed / tween.duration);
            tween.Apply(t);
            if (done)
            {
                tween.killed = true;
                if (tween.onComplete != null)
                {
                    tween.onComplete();
                }
            }
        }
    }
}
