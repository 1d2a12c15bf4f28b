// Replacement for the DOTween library: the DO... shortcuts on Transform, Text and Image.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOMove, DOLocalMove and the local axis moves take no snapping flag here, unlike DOTween,
        /// where each of them has an optional one; only DOMoveY keeps it.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            Vec(t, duration, () => t.position, v => t.position = v, end);

        public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping = false) =>
            Axis(t, duration, () => t.position, v => t.position = v, 1, end, snapping);

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) =>
            Vec(t, duration, () => t.localPosition, v => t.localPosition = v, end);

        public static Tweener DOLocalMoveX(this Transform t, float end, float duration) =>
            Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 0, end);

        public static Tweener DOLocalMoveY(this Transform t, float end, float duration) =>
            Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 1, end);

        public static Tweener DOLocalMoveZ(this Transform t, float end, float duration) =>
            Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 2, end);

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            Vec(t, duration, () => t.localScale, v => t.localScale = v, end);

        public static Tweener DOScale(this Transform t, float end, float duration) =>
            t.DOScale(new Vector3(end, end, end), duration);

        public static Tweener DOScaleX(this Transform t, float end, float duration) =>
            Axis(t, duration, () => t.localScale, v => t.localScale = v, 0, end);

        public static Tweener DOScaleY(this Transform t, float end, float duration) =>
            Axis(t, duration, () => t.localScale, v => t.localScale = v, 1, end);

        public static Tweener DOScaleZ(this Transform t, float end, float duration) =>
            Axis(t, duration, () => t.localScale, v => t.localScale = v, 2, end);

        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, end, mode);

        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, end, mode);

        // Adds the turn to whatever rotation the transform has, so several of these (and other changes) add up.
        public static Tweener DOBlendableRotateBy(this Transform t, Vector3 by, float duration, RotateMode mode = RotateMode.Fast) =>
            Make(t, duration, () =>
            {
                var applied = Quaternion.identity;
                return f =>
                {
                    var q = Quaternion.Euler(by * f);
                    t.rotation = q * Quaternion.Inverse(applied) * t.rotation;
                    applied = q;
                };
            });

        // Jumps between decaying random offsets around the start scale, ending on it.
        public static Tweener DOShakeScale(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90) =>
            Make(t, duration, () =>
            {
                var start = t.localScale;
                int n = Math.Max(2, (int)(vibrato * duration));
                var points = new Vector3[n + 1];
                for (int k = 1; k < n; k++)
                    points[k] = new Vector3(strength.x * Jitter(randomness), strength.y * Jitter(randomness),
                        strength.z * Jitter(randomness)) * ((k % 2 == 0 ? -1f : 1f) * (1f - (float)k / n));
                return f =>
                {
                    float p = f * n;
                    int k = Math.Min((int)p, n - 1);
                    t.localScale = start + points[k] + (points[k + 1] - points[k]) * (p - k);
                };
            }).SetEase(Ease.Linear);

        public static Tweener DOFade(this Text text, float end, float duration) =>
            Make(text, duration, () =>
            {
                float a = text.color.a;
                return f => { var c = text.color; c.a = a + (end - a) * f; text.color = c; };
            });

        public static Tweener DOFillAmount(this Image image, float end, float duration) =>
            Make(image, duration, () =>
            {
                float a = image.fillAmount;
                return f => image.fillAmount = a + (end - a) * f;
            });

        // Kills the running tweens of this object.
        public static void DOKill(this Component target)
        {
            // This stub's DOKill takes no complete flag and returns nothing, whereas DOTween's
            // DOKill takes an optional complete flag and returns how many tweens it killed.
            foreach (var t in DOTween.running)
                if (t is Tweener w && w.target == target) t.Kill();
        }

        static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> setup) =>
            DOTween.Play(new Tweener(target, duration, setup));

        static Tweener Vec(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end) =>
            Make(t, duration, () => { var a = get(); return f => set(a + (end - a) * f); });

        static Tweener Axis(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, int axis, float end, bool snap = false) =>
            Make(t, duration, () =>
            {
                float a = Get(get(), axis);
                return f =>
                {
                    float x = a + (end - a) * f;
                    var v = get();
                    if (snap) x = (float)Math.Round(x);
                    if (axis == 0) v.x = x; else if (axis == 1) v.y = x; else v.z = x;
                    set(v);
                };
            });

        // Fast takes the short way round on each angle; FastBeyond360 goes the whole way to the angles given.
        static Tweener Rotate(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, RotateMode mode) =>
            Make(t, duration, () =>
            {
                var a = get();
                var by = mode == RotateMode.FastBeyond360 ? end - a
                    : new Vector3(Short(end.x - a.x), Short(end.y - a.y), Short(end.z - a.z));
                return f => set(a + by * f);
            });

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static float Short(float d)
        {
            d %= 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        static float Jitter(float randomness) => 1f - randomness / 180f * (float)DOTween.random.NextDouble();
    }
}
