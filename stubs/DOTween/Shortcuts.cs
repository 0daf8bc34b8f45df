// Stand-in for DOTween's shortcut extensions (Transform, Material) and its UI/Audio modules.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static TweenerCore<T, T, O> Make<T, O>(UnityEngine.Object target, DOGetter<T> get, DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp) where O : struct
            => DOTween.Register(new TweenerCore<T, T, O>(get, set, end, duration, v => v, lerp), target);

        internal static readonly Func<Vector3, Vector3, float, Vector3> LerpV = (a, b, t) => a + (b - a) * t;

        static TweenerCore<Vector3, Vector3, VectorOptions> V(Transform t, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration)
            => Make<Vector3, VectorOptions>(t, get, set, end, duration, LerpV);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
            => V(target, () => target.position, v => target.position = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration)
            => V(target, () => target.position, v => { var p = target.position; p.y = v.y; target.position = p; }, new Vector3(0f, endValue, 0f), duration);

        /// <summary>
        /// The snapping argument is ignored here, so positions are never rounded, unlike DOTween,
        /// which rounds each tweened value to whole numbers when snapping is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
            => V(target, () => target.localPosition, v => { var p = target.localPosition; p.y = v.y; target.localPosition = p; }, new Vector3(0f, endValue, 0f), duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration)
            => V(target, () => target.localPosition, v => { var p = target.localPosition; p.z = v.z; target.localPosition = p; }, new Vector3(0f, 0f, endValue), duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => V(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        // Each Euler angle takes the shortest way to its end value.
        static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotate(Transform target, DOGetter<Quaternion> get, DOSetter<Quaternion> set, Vector3 end, float duration)
            => DOTween.Register(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(get, set, end, duration, q => q.eulerAngles,
                (a, b, t) => Quaternion.Euler(a + new Vector3(Shortest(b.x - a.x), Shortest(b.y - a.y), Shortest(b.z - a.z)) * t)), target);

        static float Shortest(float d) => ((d % 360f) + 540f) % 360f - 180f;

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration)
            => Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration)
            => Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration);

        // Punch: an oscillation of `vibrato` half-waves around the start that decays to it;
        // elasticity scales the swings past the start (0 = only towards the punch).
        static Tweener Punch(Transform target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            elasticity = Math.Clamp(elasticity, 0f, 1f);
            return Make<Vector3, VectorOptions>(target, get, set, Vector3.zero, duration, (a, _, p) =>
            {
                float s = MathF.Sin(p * Math.Max(vibrato, 1) * MathF.PI);
                return a + punch * ((1f - p) * (s < 0f ? s * elasticity : s));
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10)
            => Punch(target, () => target.localPosition, v => target.localPosition = v, punch, duration, vibrato, 1f);

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity);

        // Shake: each half-wave pushes along a new direction (alternating, bent by `randomness` degrees'
        // worth of noise), fading out if asked; it ends on the start value.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            int n = Math.Max(vibrato, 1);
            float r = Math.Clamp(randomness / 180f, 0f, 1f);
            var dirs = new Vector3[n + 1];
            for (int k = 0; k <= n; k++)
            {
                var noise = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                var d = Vector3.one * ((k % 2 == 0 ? 1f : -1f) * (1f - r)) + noise * r;
                dirs[k] = d.sqrMagnitude > 1e-6f ? d.normalized : Vector3.one.normalized;
            }
            return Make<Vector3, VectorOptions>(target, () => target.localScale, v => target.localScale = v, Vector3.zero, duration, (a, _, p) =>
            {
                float amp = MathF.Abs(MathF.Sin(p * n * MathF.PI)) * (fadeOut ? 1f - p : 1f);
                return a + dirs[Math.Min((int)(p * n), n)] * (strength * amp);
            }).SetEase(Ease.Linear);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration)
            => Make<Color, ColorOptions>(target, () => target.color, c => target.color = c, endValue, duration, (a, b, t) => a + (b - a) * t);
    }

    public static class DOTweenModuleUI
    {
        // Fades only the alpha; the colour channels are left as they are.
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
            => ShortcutExtensions.Make<Color, ColorOptions>(target, () => target.color, c => { var k = target.color; k.a = c.a; target.color = k; },
                new Color(0f, 0f, 0f, endValue), duration, (a, b, t) => a + (b - a) * t);
    }

    public static class DOTweenModuleAudio
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
            => ShortcutExtensions.Make<float, FloatOptions>(target, () => target.volume, v => target.volume = v, endValue, duration, (a, b, t) => a + (b - a) * t);
    }
}
