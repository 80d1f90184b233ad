// Stand-in for DOTween (DG.Tweening, Demigiant; Unity can't be had here); only the members src/ calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public enum Ease { Linear, InOutQuad, InCubic, InOutCubic, InQuint, OutQuint, InCirc, OutCirc, InOutCirc, InBack, InOutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { CatmullRom }
    public enum PathMode { Ignore, Full3D }
    public enum LogBehaviour { ErrorsOnly }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // A tween's time runs from 0 (its delay first) to delay + duration * loops; eases all interpolate linearly.
    public abstract class Tween
    {
        internal object target;
        internal List<UnityEngine.Object> watched;   // objects the getter/setter of DOTween.To use: gone => the tween stops
        internal float delay, duration, elapsed, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative, active = true, started, completed, nested;
        internal TweenCallback onComplete;

        internal float Full => delay + duration * loops;

        internal virtual bool TargetGone()
        {
            if (target is UnityEngine.Object o && o == null) return true;
            if (watched != null) foreach (var w in watched) if (w == null) return true;
            return false;
        }

        // Puts the tween at `time` (delay included).
        internal void Goto(float time)
        {
            float prev = position;
            position = time;
            float t = time - delay;
            if (t < 0)
            {
                if (started && prev > time) { Render(0, 0); completed = false; }
                return;
            }
            if (!started) { started = true; Startup(); }
            bool done;
            int loop;
            float p;
            if (duration <= 0) { loop = 0; p = 0; done = true; }
            else if (loops >= 0 && t >= duration * loops) { loop = loops - 1; p = duration; done = true; }
            else { loop = (int)(t / duration); p = t - loop * duration; done = false; }
            Render(p, loop);
            if (!active) return;
            if (done && !completed) { completed = true; DOTween.Fire(onComplete); }
            else if (!done) completed = false;
        }

        internal virtual void Startup() { }
        internal abstract void Render(float p, int loop);
        internal bool Backward(int loop) => loopType == LoopType.Yoyo && loop % 2 == 1;
    }

    public class Tweener : Tween
    {
        internal Func<Tweener, Action<float>> setup;   // reads the start values, gives the setter for a ratio 0..1
        Action<float> apply;

        internal override void Startup() { apply = setup(this); }

        internal override void Render(float p, int loop)
        {
            float r = duration > 0 ? p / duration : 1f;
            if (Backward(loop)) r = 1f - r;
            apply(r);
        }
    }

    public class Sequence : Tween
    {
        internal readonly List<(float at, Tween t)> children = new List<(float, Tween)>();
        internal float lastInsert;
        int lastLoop;
        float lastInner;
        bool rendered;

        internal override bool TargetGone()
        {
            if (base.TargetGone()) return true;
            foreach (var c in children) if (c.t.TargetGone()) return true;
            return false;
        }

        internal override void Render(float p, int loop)
        {
            float inner = Backward(loop) ? duration - p : p;
            if (!rendered) { rendered = true; Move(0, inner); }
            else if (loop == lastLoop) Move(lastInner, inner);
            else
            {
                float endPrev = Backward(lastLoop) ? 0 : duration;
                float startNew = Backward(loop) ? duration : 0;
                Move(lastInner, endPrev);
                if (startNew != endPrev) Move(endPrev, startNew);
                Move(startNew, inner);
            }
            lastLoop = loop;
            lastInner = inner;
        }

        // Moves the inner time from `from` to `to`: forward in order, backward in reverse order.
        void Move(float from, float to)
        {
            if (to >= from)
            {
                for (int i = 0; i < children.Count && active; i++) Step(children[i], from, to, to);
            }
            else
            {
                for (int i = children.Count - 1; i >= 0 && active; i--) Step(children[i], to, from, to);
            }
        }

        static void Step((float at, Tween t) c, float lo, float hi, float to)
        {
            if (c.at + c.t.Full < lo || c.at > hi) return;
            c.t.Goto(Math.Clamp(to - c.at, 0, c.t.Full));
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            // Every argument is ignored in this stub, and nothing is returned; DOTween's Init
            // applies the recycling, safe-mode and log settings and returns its settings object
            // for chaining.
            Ensure();
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            var t = Vector(null, () => getter(), v => setter(v), endValue, duration);
            t.watched = Watch(getter, setter);
            return t;
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            var t = Make(null, duration, tw =>
            {
                float s = getter().a;
                float e = tw.isRelative ? s + endValue : endValue;
                return r => { Color c = getter(); c.a = s + (e - s) * r; setter(c); };
            });
            t.watched = Watch(getter, setter);
            return t;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                // Only a tween's target is compared here, because these tweens carry no id;
                // DOTween's Kill also matches tweens by id.
                if (!t.active || t.target == null || !t.target.Equals(targetOrId)) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }

        internal static Tweener Make(object target, float duration, Func<Tweener, Action<float>> setup)
        {
            var t = new Tweener { target = target, duration = duration, setup = setup };
            Add(t);
            return t;
        }

        internal static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration)
        {
            return Make(target, duration, tw =>
            {
                Vector3 s = get();
                Vector3 e = tw.isRelative ? Sum(s, endValue) : endValue;
                return r => set(Lerp(s, e, r));
            });
        }

        internal static Tweener Float(object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            return Make(target, duration, tw =>
            {
                float s = get();
                float e = tw.isRelative ? s + endValue : endValue;
                return r => set(s + (e - s) * r);
            });
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float r)
        {
            return new Vector3(a.x + (b.x - a.x) * r, a.y + (b.y - a.y) * r, a.z + (b.z - a.z) * r);
        }

        internal static Vector3 Sum(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        static void Add(Tween t)
        {
            Ensure();
            tweens.Add(t);
        }

        // The "[DOTween]" object that ticks the tweens; made again (and the old tweens dropped) when it was destroyed.
        static void Ensure()
        {
            if (component != null) return;
            if ((object)component != null) tweens.Clear();
            var go = new GameObject("[DOTween]");
            go.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(go);
            component = go.AddComponent<DOTweenComponent>();
        }

        internal static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetGone()) { t.active = false; continue; }   // safe mode: the target was destroyed
                t.elapsed += dt;
                try
                {
                    t.Goto(t.loops < 0 ? t.elapsed : Math.Min(t.elapsed, t.Full));
                }
                catch (Exception)
                {
                    t.active = false;   // safe mode: a getter/setter failed on a gone object
                }
                if (t.completed) t.active = false;
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e)
            {
                Debug.LogWarning("DOTWEEN ► An error inside a tween callback was taken care of (" + e.Message + ")\n" + e);
            }
        }

        // The Unity objects a getter/setter pair closes over (as Unity would throw when they are gone).
        static List<UnityEngine.Object> Watch(params Delegate[] ds)
        {
            var list = new List<UnityEngine.Object>();
            foreach (var d in ds) Collect(d.Target, list, 0);
            return list.Count > 0 ? list : null;
        }

        static void Collect(object o, List<UnityEngine.Object> list, int depth)
        {
            if (o == null) return;
            if (o is UnityEngine.Object uo) { if (uo != null && !list.Contains(uo)) list.Add(uo); return; }
            if (depth > 2 || !o.GetType().Name.StartsWith("<>")) return;
            foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                Collect(f.GetValue(o), list, depth + 1);
        }
    }
}

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }
}
