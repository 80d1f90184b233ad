// Stand-in for DOTween's shortcut, settings and control extensions (DG.Tweening; Unity can't be had here); only the members src/ calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here and in every other shortcut below that takes it; in DOTween,
        /// true rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Float(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Float(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Float(target, () => target.localScale.y, y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
        }

        // Shakes around the start and ends where it started.
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            return DOTween.Make(target, duration, tw =>
            {
                Vector3 s = target.localPosition;
                return r => target.localPosition = Punch(s, punch, vibrato, r);
            });
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return DOTween.Make(target, duration, tw =>
            {
                Vector3 s = target.localRotation.eulerAngles;
                return r => target.localRotation = Euler(Punch(s, punch, vibrato, r));
            });
        }

        // Moves straight to the end value with numJumps hops of jumpPower on the way; ends on the end value.
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Jump(target, () => target.position, v => target.position = v, endValue, jumpPower, numJumps, duration);
        }

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Jump(target, () => target.localPosition, v => target.localPosition = v, endValue, jumpPower, numJumps, duration);
        }

        // Goes from the current position through the waypoints at an even speed (straight segments); ends on the last one.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.CatmullRom, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            // pathType, pathMode and resolution are ignored in this stub.
            return DOTween.Make(target, duration, tw =>
            {
                var pts = new Vector3[path.Length + 1];
                pts[0] = target.position;
                Array.Copy(path, 0, pts, 1, path.Length);
                var len = new float[pts.Length];
                for (int i = 1; i < pts.Length; i++) len[i] = len[i - 1] + Distance(pts[i - 1], pts[i]);
                float total = len[pts.Length - 1];
                return r =>
                {
                    if (total <= 0 || r >= 1) { target.position = pts[pts.Length - 1]; return; }
                    float d = r * total;
                    int i = 1;
                    while (i < pts.Length - 1 && len[i] < d) i++;
                    float seg = len[i] - len[i - 1];
                    target.position = DOTween.Lerp(pts[i - 1], pts[i], seg > 0 ? (d - len[i - 1]) / seg : 1);
                };
            });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        static Tweener Rotate(Transform target, Func<Quaternion> get, Action<Quaternion> set, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.Make(target, duration, tw =>
            {
                Vector3 s = get().eulerAngles;
                Vector3 c = tw.isRelative ? endValue : new Vector3(endValue.x - s.x, endValue.y - s.y, endValue.z - s.z);
                if (mode == RotateMode.Fast && !tw.isRelative) c = new Vector3(Shortest(c.x), Shortest(c.y), Shortest(c.z));
                return r => set(Euler(new Vector3(s.x + c.x * r, s.y + c.y * r, s.z + c.z * r)));
            });
        }

        static Sequence Jump(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int n = Math.Max(1, numJumps);
            var hop = DOTween.Make(target, duration, tw =>
            {
                Vector3 s = get();
                return r =>
                {
                    float f = r >= 1 ? 0 : r * n - (float)Math.Floor(r * n);
                    Vector3 p = DOTween.Lerp(s, endValue, r);
                    // Each hop adds a parabola 4f(1 - f) times jumpPower, for example f = 0.5
                    // gives the full jumpPower at mid-hop, while f = 0 and 1 give none. DOTween
                    // instead tweens y up and back down with quad eases.
                    p.y += jumpPower * 4 * f * (1 - f);
                    set(p);
                };
            });
            var seq = DOTween.Sequence();
            seq.target = target;
            return seq.Append(hop);
        }

        static Vector3 Punch(Vector3 s, Vector3 punch, int vibrato, float r)
        {
            // The offset is (1 - r) times a sine with vibrato + 1 half-waves, so vibrato 10 gives
            // 11. elasticity never reaches this method, whereas DOTween uses it to set how far the
            // shake swings back past the start.
            float k = r >= 1 ? 0 : (1 - r) * (float)Math.Sin(Math.PI * (vibrato + 1) * r);
            return new Vector3(s.x + punch.x * k, s.y + punch.y * k, s.z + punch.z * k);
        }

        static Quaternion Euler(Vector3 e) { return Quaternion.Euler(e.x, e.y, e.z); }

        static float Shortest(float a)
        {
            a %= 360f;
            if (a > 180f) a -= 360f;
            if (a < -180f) a += 360f;
            return a;
        }

        static float Distance(Vector3 a, Vector3 b)
        {
            float x = b.x - a.x, y = b.y - a.y, z = b.z - a.z;
            return (float)Math.Sqrt(x * x + y * y + z * z);
        }
    }

    // Settings: as in DOTween, extension methods that do nothing on a null tween, and nothing once the tween has started.
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t.SetLoops(loops, t == null ? LoopType.Restart : t.loopType);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.started) return t;
            t.loops = loops == 0 ? 1 : (loops < 0 ? -1 : loops);
            if (t.nested && t.loops < 0) t.loops = 1;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t == null || t.started) return t;
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t == null || t.started) return t;
            t.isRelative = true;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t == null) return t;
            t.target = target;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null) return t;
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            return Insert(s, s == null ? 0 : s.duration, t);
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            return Insert(s, s == null ? 0 : s.lastInsert, t);
        }

        // The tween leaves the running list and plays inside the sequence; its delay becomes its place in it.
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s == null || t == null || !s.active || !t.active || t.nested || t.started || t == s) return s;
            DOTween.tweens.Remove(t);
            t.nested = true;
            if (t.loops < 0) t.loops = 1;
            atPosition += t.delay;
            t.delay = 0;
            s.lastInsert = atPosition;
            s.children.Add((atPosition, t));
            s.duration = Math.Max(s.duration, atPosition + t.Full);
            return s;
        }
    }

    public static class TweenExtensions
    {
        // Kill(true) first completes a finite tween (its OnComplete runs). Nested tweens are killed with their sequence only.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.nested) return;
            if (complete && t.loops >= 0 && !t.completed)
            {
                t.elapsed = t.Full;
                t.Goto(t.Full);
            }
            t.active = false;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0;
            if (!includeLoops) return t.duration;
            return t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops;
        }
    }
}
