// Stand-in for DOTween (DG.Tweening): tweens, sequences, the settings/control extension methods and the
// shortcuts the game calls. Tweens advance with the engine's frames (EngineHost.OnUpdate).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// Tweens the game's values frame by frame, standing in for DOTween's tweens, sequences,
    /// setting and control methods and engine shortcuts. Each tween is registered in a shared list
    /// on creation, the first registration hooks the engine's update and reset events, and every
    /// update ticks each active tween that no sequence owns. A sequence takes over the tweens put
    /// into it: it removes them from the shared list and drives them from its own timeline.
    /// </summary>
    public interface IPlugOptions { }
    public struct NoOptions : IPlugOptions { }
    public struct FloatOptions : IPlugOptions { public bool snapping; }
    public struct VectorOptions : IPlugOptions { public bool snapping; }
    public struct ColorOptions : IPlugOptions { public bool alphaOnly; }
    public struct PathOptions : IPlugOptions { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public abstract class Tween
    {
        public object id;
        public object target;
        public float timeScale = 1f;
        public TweenCallback onStart, onPlay, onPause, onRewind, onUpdate, onStepComplete, onComplete, onKill;
        internal float delay, duration, position, delayElapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, relative, unscaled, active = true, playing = true, started, complete;
        internal Sequence owner;

        public bool IsActive() => active;
        public bool IsPlaying() => active && playing;
        public bool IsComplete() => complete;
        /// <summary>
        /// With infinite loops (a negative count) this returns one loop's duration, whereas DOTween
        /// returns Infinity when loops are included.
        /// </summary>
        public float Duration(bool includeLoops = true) => includeLoops && loops > 1 ? duration * loops : duration;

        internal virtual void Startup() { }
        internal abstract void Apply(float t, int loop);   // t: 0..1 along one loop, before easing

        internal void Tick(float dt)
        {
            if (!active || !playing) return;
            dt *= timeScale;
            if (delayElapsed < delay) { delayElapsed += dt; if (delayElapsed < delay) return; dt = delayElapsed - delay; }
            Goto(position + dt, true);
        }

        // Moves to a time past the delay, renders the value and fires the callbacks that the move crosses.
        internal void Goto(float p, bool callbacks)
        {
            if (!started)
            {
                started = true;
                if (!Guard(Startup)) return;
                if (callbacks) Call(onStart);
            }
            if (p < position) { complete = false; completedLoops = 0; }
            position = Math.Max(0f, p);
            int max = loops < 0 ? -1 : Math.Max(1, loops), loop;
            float u;
            bool finished = false;
            if (duration <= 0f) { loop = max < 0 ? 0 : max - 1; u = 1f; finished = max >= 0; }
            else
            {
                loop = (int)Math.Min(position / duration, int.MaxValue - 1);
                if (max >= 0 && loop >= max) { loop = max - 1; u = 1f; finished = true; }
                else u = (position - loop * duration) / duration;
            }
            bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
            if (!Guard(() => Apply(back ? 1f - u : u, loopType == LoopType.Incremental ? loop : 0)) || !active) return;
            if (!callbacks) return;
            Call(onUpdate);
            int steps = finished ? loop + 1 : loop;
            while (active && completedLoops < steps) { completedLoops++; Call(onStepComplete); }
            if (finished && !complete && active)
            {
                complete = true;
                playing = false;
                Call(onComplete);
                if (complete && autoKill && owner == null) DoKill();
            }
        }

        bool Guard(Action a)
        {
            if (target is UnityEngine.Object o && o == null) { DoKill(); return false; }
            try { a(); return true; }
            catch (Exception e) { Debug.LogWarning("DOTween: target or field is missing/null, the tween is killed: " + e.Message); DoKill(); return false; }
        }

        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback: " + e); }
        }

        internal void DoKill()
        {
            if (!active) return;
            active = playing = false;
            DOTween.s_Tweens.Remove(this);
            Call(onKill);
        }

        internal void DoRestart(bool includeDelay)
        {
            if (!active) return;
            complete = false;
            completedLoops = 0;
            if (includeDelay) delayElapsed = 0f;
            if (started) Goto(0f, false);
            position = 0f;
            playing = true;
            Call(onPlay);
        }

        internal static float Evaluate(Ease e, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (e)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
                case Ease.InBack: return (s + 1f) * t * t * t - s * t * t;
                case Ease.OutBack: return 1f + (s + 1f) * (float)Math.Pow(t - 1f, 3) + s * (float)Math.Pow(t - 1f, 2);
                case Ease.InOutBack:
                    return t < 0.5f ? (float)(Math.Pow(2 * t, 2) * ((s2 + 1) * 2 * t - s2)) / 2f
                                    : (float)(Math.Pow(2 * t - 2, 2) * ((s2 + 1) * (t * 2 - 2) + s2) + 2) / 2f;
                default: return t;
            }
        }
    }

    public abstract class Tweener : Tween { }

    static class Ops<T>
    {
        public static readonly Func<T, T, float, T> Lerp = (Func<T, T, float, T>)Make(false);
        public static readonly Func<T, T, T> Add = (Func<T, T, T>)Make(true);
        static Delegate Make(bool add)
        {
            Type t = typeof(T);
            if (t == typeof(float)) return add ? new Func<float, float, float>((a, b) => a + b) : new Func<float, float, float, float>((a, b, k) => a + (b - a) * k);
            if (t == typeof(Vector2)) return add ? new Func<Vector2, Vector2, Vector2>((a, b) => a + b) : new Func<Vector2, Vector2, float, Vector2>(Vector2.LerpUnclamped);
            if (t == typeof(Vector3)) return add ? new Func<Vector3, Vector3, Vector3>((a, b) => a + b) : new Func<Vector3, Vector3, float, Vector3>(Vector3.LerpUnclamped);
            if (t == typeof(Color)) return add ? new Func<Color, Color, Color>((a, b) => a + b) : new Func<Color, Color, float, Color>((a, b, k) => a + (b - a) * k);
            if (t == typeof(int)) return add ? new Func<int, int, int>((a, b) => a + b) : new Func<int, int, float, int>((a, b, k) => (int)Math.Round(a + (b - a) * k));
            throw new NotSupportedException("DOTween stand-in: no tween plugin for " + t.Name);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // T2 and TPlugOptions only name the tween's kind, as in DOTween; values are kept as T1.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        public TPlugOptions plugOptions;
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T1 startValue, endValue;
        internal Func<T1, float, T1> custom;   // (start, eased t) → value, for paths, punches and the like

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T1 endValue, float duration)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration;
            DOTween.Add(this);
        }

        internal override void Startup()
        {
            startValue = getter();
            if (relative && custom == null) endValue = Ops<T1>.Add(startValue, endValue);
        }

        internal override void Apply(float t, int loop)
        {
            float e = Evaluate(ease, t);
            if (custom != null) setter(custom(startValue, e));
            else if (loop == 0 && e == 1f) setter(endValue);
            else if (loop == 0 && e == 0f) setter(startValue);
            else setter(Ops<T1>.Lerp(startValue, endValue, e + loop));
        }
    }
}

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; }
        readonly List<Item> items = new List<Item>();
        float lastJoin, lastTime = -1f;
        int lastLoop;

        internal Sequence() { ease = Ease.Linear; DOTween.Add(this); }

        internal Sequence Put(float at, Tween t, TweenCallback cb)
        {
            if (t != null) { DOTween.s_Tweens.Remove(t); t.owner = this; t.playing = true; }
            items.Add(new Item { at = at, tween = t, callback = cb });
            float end = at + (t == null ? 0f : t.delay + t.duration * Math.Max(1, t.loops));
            duration = Math.Max(duration, end);
            return this;
        }
        public Sequence Append(Tween t) { lastJoin = duration; return Put(duration, t, null); }
        public Sequence Join(Tween t) => Put(lastJoin, t, null);
        public Sequence Insert(float atPosition, Tween t) { lastJoin = atPosition; return Put(atPosition, t, null); }
        public Sequence AppendCallback(TweenCallback callback) => Put(duration, null, callback);
        public Sequence InsertCallback(float atPosition, TweenCallback callback) => Put(atPosition, null, callback);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence PrependInterval(float interval) { Shift(interval); return this; }
        public Sequence Prepend(Tween t) { Shift(t.delay + t.duration * Math.Max(1, t.loops)); lastJoin = 0f; return Put(0f, t, null); }
        public Sequence PrependCallback(TweenCallback callback) => Put(0f, null, callback);
        void Shift(float by) { foreach (Item i in items) i.at += by; duration += by; lastJoin += by; }

        internal override void Apply(float t, int loop)
        {
            float now = Evaluate(ease, t) * duration;
            if (loop != lastLoop || now < lastTime) lastTime = -1f;
            foreach (Item i in items.ToArray())
            {
                if (i.callback != null) { if (now >= i.at && lastTime < i.at) Call(i.callback); continue; }
                float local = now - i.at - i.tween.delay;
                if ((local >= 0f || i.tween.started) && i.tween.active) i.tween.Goto(Math.Max(0f, local), true);
            }
            lastTime = now; lastLoop = loop;
        }

        internal void KillChildren() { foreach (Item i in items) if (i.tween != null) { i.tween.owner = null; i.tween.DoKill(); } }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();
        static bool s_Hooked;

        internal static void Add(Tween t)
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                EngineHost.OnUpdate += Update;
                EngineHost.OnReset += () => { foreach (Tween x in s_Tweens.ToArray()) x.active = false; s_Tweens.Clear(); };
            }
            s_Tweens.Add(t);
        }

        static void Update()
        {
            foreach (Tween t in s_Tweens.ToArray())
                if (t.active && t.owner == null) t.Tick(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) => new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration);
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) => new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration);
        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) => new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) => new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) => new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration);
        public static Sequence Sequence() => new Sequence();

        static Tween[] Matching(object targetOrId) => s_Tweens.Where(t => t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))).ToArray();
        public static int Kill(object targetOrId, bool complete = false) { Tween[] m = Matching(targetOrId); foreach (Tween t in m) t.Kill(complete); return m.Length; }
        public static int KillAll(bool complete = false) { Tween[] m = s_Tweens.ToArray(); foreach (Tween t in m) t.Kill(complete); return m.Length; }
        /// <summary>
        /// Only tweens that are playing count here, so a paused tween reads as not tweening;
        /// DOTween's IsTweening counts any active tween unless its alsoCheckIfIsPlaying argument is
        /// true.
        /// </summary>
        public static bool IsTweening(object targetOrId) => Matching(targetOrId).Any(t => t.playing);
        public static int TotalPlayingTweens() => s_Tweens.Count(t => t.playing);
    }

    // Settings (chainable) and control methods, as DOTween's TweenSettingsExtensions / TweenExtensions.
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { if (t != null && t.active && !t.playing && !t.complete) { t.playing = true; Tween.Call(t.onPlay); } return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null && t.active && t.playing) { t.playing = false; Tween.Call(t.onPause); } return t; }
        public static void TogglePause(this Tween t) { if (t != null && t.playing) t.Pause(); else t.Play(); }
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.DoRestart(includeDelay);
        }
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active) return;
            t.DoRestart(includeDelay);
            t.playing = false;
            Tween.Call(t.onRewind);
        }
        public static void Complete(this Tween t)
        {
            if (t == null || !t.active || t.complete) return;
            t.delayElapsed = t.delay;
            // With infinite loops this jumps to the end of the current loop and fires its step
            // callback, whereas DOTween's Complete has no effect on tweens with infinite loops.
            t.Goto(t.loops < 0 ? (t.completedLoops + 1) * t.duration : t.duration * Math.Max(1, t.loops), true);
        }
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) { t.Complete(); if (!t.active) return; }
            if (t is Sequence s) s.KillChildren();
            t.DoKill();
        }
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.IsPlaying();
    }

    // The shortcuts on engine objects (DOTween's ShortcutExtensions and its UI module).
    public static class ShortcutExtensions
    {
        static TweenerCore<T, T, O> Make<T, O>(object target, DOGetter<T> g, DOSetter<T> s, T end, float duration) where O : struct, IPlugOptions
        {
            var t = new TweenerCore<T, T, O>(g, s, end, duration);
            t.target = target;
            return t;
        }
        static TweenerCore<Vector3, Vector3, VectorOptions> V3(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float duration) => Make<Vector3, VectorOptions>(target, g, s, end, duration);
        static TweenerCore<float, float, FloatOptions> F(object target, DOGetter<float> g, DOSetter<float> s, float end, float duration) => Make<float, FloatOptions>(target, g, s, end, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) => V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        /// <summary>
        /// In these move shortcuts and in DOAnchorPos and DOSizeDelta the snapping argument is
        /// ignored, whereas DOTween rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => V3(target, () => target.position, v => target.position = v, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) => F(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) => F(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => F(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => F(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);

        // Rotations tween the Euler angles; Fast takes the short way round, FastBeyond360 goes the full way.
        static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            DOGetter<Vector3> g = () => local ? target.localEulerAngles : target.eulerAngles;
            DOSetter<Vector3> s = v => { if (local) target.localEulerAngles = v; else target.eulerAngles = v; };
            var t = V3(target, g, s, endValue, duration);
            if (mode == RotateMode.Fast)
                t.custom = (a, k) => new Vector3(a.x + Mathf.DeltaAngle(a.x, t.endValue.x) * k, a.y + Mathf.DeltaAngle(a.y, t.endValue.y) * k, a.z + Mathf.DeltaAngle(a.z, t.endValue.z) * k);
            else if (mode != RotateMode.FastBeyond360) t.relative = true;
            return t;
        }
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, false, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, true, endValue, duration, mode);

        // A punch: the scale swings `vibrato` times around its start value, damped, and ends at the start.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            // The elasticity argument is ignored here, whereas DOTween uses it to set how far the
            // value overshoots its start when it swings back.
            var t = V3(target, () => target.localScale, v => target.localScale = v, target.localScale, duration);
            float swings = Math.Max(1, vibrato);
            t.custom = (a, k) => k >= 1f ? a : a + punch * ((float)Math.Sin(k * swings * Math.PI) * (1f - k));
            return t;
        }

        // A path from the current position through the given points (Catmull-Rom or straight segments).
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => PathTween(target, true, path, duration, pathType);
        /// <summary>
        /// In both path shortcuts the pathMode, resolution and gizmoColor arguments are ignored,
        /// whereas DOTween uses resolution to set how finely a curved path is subdivided.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => PathTween(target, false, path, duration, pathType);
        static Tweener PathTween(Transform target, bool local, Vector3[] path, float duration, PathType type)
        {
            var t = V3(target, () => local ? target.localPosition : target.position, v => { if (local) target.localPosition = v; else target.position = v; }, path[path.Length - 1], duration);
            t.custom = (a, k) =>
            {
                Vector3[] p = new[] { a }.Concat(path).ToArray();
                if (k >= 1f) return p[p.Length - 1];
                float f = Mathf.Clamp01(k) * (p.Length - 1);
                int i = Math.Min((int)f, p.Length - 2);
                float u = f - i;
                if (type == PathType.Linear) return Vector3.LerpUnclamped(p[i], p[i + 1], u);
                Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, p.Length - 1)];
                return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
            };
            return t;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) => Make<Vector2, VectorOptions>(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) => Make<Vector2, VectorOptions>(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration) => Make<Color, ColorOptions>(target, () => target.color, c => target.color = c, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOFade(this Graphic target, float endValue, float duration) => F(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration) => F(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration) => F(target, () => target.fillAmount, a => target.fillAmount = a, endValue, duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
