// Replacement for the DOTween library: tweens, sequences, eases and loops, run each frame by a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only five eases are here; DOTween's Ease has many more, so any other name will not compile
    /// in this stub.
    /// </summary>
    public enum Ease { OutQuad, Linear, InQuad, OutBack, OutBounce }

    /// <summary>
    /// There is no Incremental here, although DOTween's LoopType has it.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Only two modes are here; DOTween's RotateMode also has WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal bool killed, begun;
        internal Sequence owner;

        internal virtual float Total => duration <= 0 ? 0 : loops < 0 ? float.PositiveInfinity : duration * loops;
        internal virtual bool Alive => true;
        internal abstract void Begin();
        internal abstract void Goto(float time);

        // Moves the tween on by dt; true when it has finished.
        internal virtual bool Step(float dt)
        {
            elapsed = Math.Min(elapsed + dt, Total);
            Goto(elapsed);
            return elapsed >= Total;
        }

        /// <summary>
        /// This stub's Kill takes no complete flag, unlike DOTween's Kill(bool complete = false),
        /// so a killed tween is simply dropped where it stands.
        /// </summary>
        public void Kill() { killed = true; }
    }

    public class Tweener : Tween
    {
        internal readonly UnityEngine.Object target;
        readonly Func<Action<float>> setup;   // takes the start value, returns the setter for an eased fraction
        Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }

        internal override bool Alive => target != null;

        internal override void Begin() { apply = setup(); }

        internal override void Goto(float time)
        {
            float f = 1;
            if (duration > 0)
            {
                int loop = (int)(time / duration);
                f = time / duration - loop;
                if (time >= Total) { loop = loops - 1; f = 1; }
                if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1 - f;
            }
            if (Alive) apply(Evaluate(ease, f, overshoot));
        }

        static float Evaluate(Ease ease, float t, float s)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutBounce:
                    const float k = 7.5625f, d = 2.75f;
                    if (t < 1 / d) return k * t * t;
                    if (t < 2 / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
                    if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
                    t -= 2.625f / d; return k * t * t + 0.984375f;
                default: return t * (2 - t);
            }
        }
    }

    public class Sequence : Tween
    {
        class Item { public float start; public Tween tween; public Action callback; public bool done; }

        readonly List<Item> items = new List<Item>();

        internal override float Total => duration;

        internal override void Begin() { }

        // An empty sequence waits: its time starts with its first part.
        internal override bool Step(float dt) => items.Count > 0 && base.Step(dt);

        public Sequence Append(Tween t)
        {
            DOTween.running.Remove(t);
            t.owner = this;
            t.begun = false;
            t.elapsed = 0;
            Add(new Item { start = duration, tween = t });
            duration += t.Total;
            return this;
        }

        public Sequence AppendCallback(Action callback) => InsertCallback(duration, callback);

        public Sequence InsertCallback(float time, Action callback)
        {
            Add(new Item { start = time, callback = callback });
            duration = Math.Max(duration, time);
            return this;
        }

        void Add(Item item)
        {
            int i = items.Count;
            while (i > 0 && items[i - 1].start > item.start) i--;
            items.Insert(i, item);
        }

        internal override void Goto(float time)
        {
            for (int i = 0; i < items.Count && !killed; i++)
            {
                var item = items[i];
                if (item.start > time) break;
                if (item.done) continue;
                if (item.callback != null) { item.done = true; item.callback(); continue; }
                var t = item.tween;
                if (t.killed || !t.Alive) { item.done = true; continue; }
                if (!t.begun) { t.begun = true; t.Begin(); }
                float local = Math.Min(time - item.start, t.Total);
                t.Goto(local);
                if (local >= t.Total) item.done = true;
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        internal static System.Random random = new System.Random(0);
        static Runner runner;

        public static Sequence Sequence() => Play(new Sequence());

        // A new tween plays at once; one of zero duration is applied and done at creation.
        internal static T Play<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                running.Clear();
                random = new System.Random(0);
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            t.begun = true;
            t.Begin();
            if (t is Tweener && t.Total <= 0) t.Goto(0);
            else running.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (var t in running.ToArray())
            {
                if (t.killed || t.owner != null) continue;
                if (!t.Alive || t.Step(dt)) t.killed = true;
            }
            running.RemoveAll(t => t.killed || t.owner != null);
        }

        class Runner : MonoBehaviour
        {
            void Update() { DOTween.Update(Time.deltaTime); }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.ease = ease;
            t.overshoot = overshoot;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }
    }
}
