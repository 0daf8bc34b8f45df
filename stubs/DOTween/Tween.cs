// Stand-in for DOTween's tween engine: tweens, sequences, eases and the per-frame runner.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
    }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal Ease ease;
        internal bool unscaled, active = true, started, completed;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete;
        internal Sequence parent;

        internal bool TargetLost => target is object && target == null;

        // Moves the playhead to `time`: captures the start on first use, applies, completes at the end.
        internal void GoTo(float time)
        {
            if (completed) return;
            elapsed = time;
            if (!started) { started = true; Begin(); }
            // A tiny tolerance so that frames summing to the duration finish despite float rounding.
            float p = elapsed >= duration - 1e-4f ? 1f : elapsed / duration;
            Apply(p);
            if (p < 1f) return;
            completed = true;
            if (parent == null) active = false;
            onComplete?.Invoke();
        }

        internal virtual void Begin() { }
        internal abstract void Apply(float p);
    }

    public abstract class Tweener : Tween
    {
        internal sealed override void Apply(float p) => ApplyEased(EaseCurve.Evaluate(ease, p));
        internal abstract void ApplyEased(float t);
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> items = new List<(float, Tween)>();

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(Tween t)
        {
            t.parent = this;
            items.Add((duration, t));
            duration += t.duration;
        }

        internal override void Apply(float p)
        {
            foreach (var (start, t) in items)
            {
                if (elapsed < start || !t.active || t.completed) continue;
                if (t.TargetLost) { t.active = false; continue; }
                t.GoTo(Math.Min(elapsed - start, t.duration));
            }
        }
    }

    // Ease curves: each family has an "in" curve; out and in-out are mirrored from it.
    static class EaseCurve
    {
        internal static float Evaluate(Ease e, float p)
        {
            if (e == Ease.Linear) return p;
            // Only Linear and the sine-to-bounce families are computed here; the Flash, InFlash,
            // OutFlash and InOutFlash eases all fall back to OutQuad in this stub, whereas DOTween
            // gives them their own flashing curves.
            if (e < Ease.InSine || e > Ease.InOutBounce) e = Ease.OutQuad;
            int family = (e - Ease.InSine) / 3, kind = (e - Ease.InSine) % 3;
            if (kind == 0) return In(family, p);
            if (kind == 1) return 1f - In(family, 1f - p);
            return p < 0.5f ? In(family, p * 2f) * 0.5f : 1f - In(family, 2f - p * 2f) * 0.5f;
        }

        static float In(int family, float t)
        {
            switch (family)
            {
                case 0: return 1f - MathF.Cos(t * MathF.PI / 2f);
                case 1: return t * t;
                case 2: return t * t * t;
                case 3: return t * t * t * t;
                case 4: return t * t * t * t * t;
                case 5: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
                case 6: return 1f - MathF.Sqrt(Math.Max(0f, 1f - t * t));
                case 7: return t <= 0f || t >= 1f ? t : -MathF.Pow(2f, 10f * (t - 1f)) * MathF.Sin((t - 1.075f) * 2f * MathF.PI / 0.3f);
                case 8: return t * t * (2.70158f * t - 1.70158f);
                default: return 1f - BounceOut(1f - t);
            }
        }

        static float BounceOut(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Register(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, v => v, (a, b, t) => a + (b - a) * t), null);

        public static Sequence Sequence() => Register(new Sequence(), null);

        // Adds a tween to the runner; (re)creates the runner if its object is gone (e.g. after a reset),
        // dropping the tweens that belonged to the old one.
        internal static T Register<T>(T t, UnityEngine.Object target) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                runner = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            t.target = target;
            if (t is Tweener && t.ease == Ease.Unset) t.ease = Ease.OutQuad;
            tweens.Add(t);
            return t;
        }

        // Advances every running top-level tween; tweens whose target was destroyed are dropped silently.
        internal static void Step(float dt, float unscaledDt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.parent != null) continue;
                if (t.TargetLost) { t.active = false; continue; }
                try { t.GoTo(t.elapsed + (t.unscaled ? unscaledDt : dt)); }
                catch (Exception e)
                {
                    // Logged like an engine message's error; the tween is killed and the rest go on.
                    t.active = false;
                    Engine.LogException(e);
                }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var s = DOTween.Sequence();
            s.duration = delay;
            s.onComplete = callback;
            s.unscaled = ignoreTimeScale;
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.unscaled = isIndependentUpdate;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && t != null) s.Add(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        // The game never asks for completion on kill.
        public static void Kill(this Tween t, bool complete = false)
        {
            // The complete argument is ignored here: DOTween, when it is true, jumps the tween to
            // its end value and runs OnComplete before killing it, while this stub only stops the
            // tween, leaving the target wherever it was and firing no callback.
            if (t != null) t.active = false;
        }

        // Tweens play from creation; there is no pause.
        public static T Play<T>(this T t) where T : Tween => t;

        public static bool IsActive(this Tween t) => t != null && t.active;

        public static bool IsPlaying(this Tween t) => t != null && t.active && !t.completed;
    }

    // DOTween Pro's inspector-made tween components; the game only replays them.
    public class DOTweenAnimation : MonoBehaviour
    {
        /// <summary>
        /// Empty in this stub, so the call changes nothing; DOTween Pro's DORestart rewinds the
        /// component's tweens and plays them again from the start.
        /// </summary>
        public void DORestart() { }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // One tweener for every value type: reads the start through the getter, writes lerp(start, end, t).
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly Func<T1, T2> read;
        readonly Func<T2, T2, float, T1> lerp;
        T2 startValue;
        readonly T2 endValue;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2> read, Func<T2, T2, float, T1> lerp)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue;
            this.duration = duration; this.read = read; this.lerp = lerp;
        }

        internal override void Begin() => startValue = read(getter());
        internal override void ApplyEased(float t) => setter(lerp(startValue, endValue, t));
    }

    // The hidden "[DOTween]" object's component: drives all tweens from the engine's frames.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
    public struct QuaternionOptions { }
}
