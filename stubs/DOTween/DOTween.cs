// Stand-in for DOTween's DG.Tweening.DOTween (no plugin here): creates tweens and updates every live one once per frame from UnityEngine.EngineLoop.Updated.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;
        public static float timeScale = 1f;

        // Top-level tweens (nested ones are driven by their sequence).
        private static readonly List<Tween> Tweens = new List<Tween>();
        private static bool _hooked;

        internal static void Register(Tween t)
        {
            if (!_hooked)
            {
                _hooked = true;
                EngineLoop.Updated += () => ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime);
                EngineLoop.Resetting += () => { foreach (var x in Tweens.ToArray()) x.Kill(false, false); Tweens.Clear(); };
            }
            Tweens.Add(t);
        }

        // Advances every live top-level tween; called once per frame by the hook (tests may call it too).
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            // Unlike DOTween, whose ManualUpdate drives only tweens set to UpdateType.Manual, this
            // stub advances every live top-level tween, so calling it in addition to the frame
            // hook moves each tween twice.
            if (Tweens.Count == 0) return;
            foreach (var t in Tweens.ToArray())
            {
                if (!t.active || t.sequenceParent != null) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.Kill(false, false); continue; }
                if (!t.isPlaying) continue;
                try { t.Advance((t.ignoreTimeScale ? unscaledDeltaTime : deltaTime) * timeScale * t.timeScale); }
                catch (Exception e) { Debug.LogError("DOTween: error while updating a tween: " + e); }
            }
            Tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
        }

        internal static void Unregister(Tween t) => Tweens.Remove(t);

        public static Sequence Sequence() => new Sequence();

        /// <summary>
        /// This stub offers only float, Vector2, Vector3, Color and Euler-rotation overloads, each
        /// returning the one-argument TweenerCore; DOTween also has int, Vector4, string and other
        /// overloads, and returns TweenerCore with three type arguments.
        /// </summary>
        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => new TweenerCore<float>(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => Math.Abs(b - a), (a, b) => a + b);

        public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => new TweenerCore<Vector2>(getter, setter, endValue, duration, Vector2.LerpUnclamped, Vector2.Distance, (a, b) => a + b);

        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, Vector3.Distance, (a, b) => a + b);

        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => new TweenerCore<Color>(getter, setter, endValue, duration, LerpColor, DistanceColor, (a, b) => a + b);

        // Rotation given as Euler angles: each axis takes the shortest way (DOTween's default RotateMode.Fast).
        public static TweenerCore<Vector3> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            var t = To(() => getter().eulerAngles, v => setter(Quaternion.Euler(v)), endValue, duration);
            t.afterStartup = c =>
            {
                if (c.isRelative) return;
                var d = c.endValue - c.startValue;
                c.endValue = c.startValue + new Vector3(Shortest(d.x), Shortest(d.y), Shortest(d.z));
            };
            return t;
        }

        public static TweenerCore<Color> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            var t = To(getter, setter, default(Color), duration);
            t.afterStartup = c => { var e = c.startValue; e.a = c.isRelative ? e.a + endValue : endValue; c.endValue = e; };
            return t;
        }

        internal static Color LerpColor(Color a, Color b, float k)
            => new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);

        private static float DistanceColor(Color a, Color b)
            => (float)Math.Sqrt((b.r - a.r) * (b.r - a.r) + (b.g - a.g) * (b.g - a.g) + (b.b - a.b) * (b.b - a.b) + (b.a - a.a) * (b.a - a.a));

        private static float Shortest(float delta)
        {
            delta %= 360f;
            if (delta > 180f) delta -= 360f;
            else if (delta < -180f) delta += 360f;
            return delta;
        }
    }
}
