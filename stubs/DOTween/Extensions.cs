// Stand-in for DOTween's TweenSettingsExtensions, TweenExtensions and shortcut extensions (no plugin here): chained settings, control calls and the shortcuts the game uses.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.easeType = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { if (t != null) { t.easeType = ease; t.easeOvershootOrAmplitude = overshoot; } return t; }
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween { if (t != null) { t.easeType = ease; t.easeOvershootOrAmplitude = amplitude; t.easePeriod = period; } return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null && !t.startedUp) t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween => SetLoops(t, loops, t?.loopType ?? LoopType.Restart);
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.startedUp) return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { if (t != null && !t.startedUp) t.isSpeedBased = isSpeedBased; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t != null && !t.startedUp) t.isRelative = isRelative; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { if (t != null) t.autoKill = autoKillOnCompletion; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.ignoreTimeScale = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween => SetUpdate(t, isIndependentUpdate);
        public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onPlay = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
        public static bool IsComplete(this Tween t) => t != null && t.active && t.isComplete;
        public static float Duration(this Tween t, bool includeLoops = true) => t == null ? 0f : includeLoops ? t.FullDuration : t.duration;
        public static float Elapsed(this Tween t, bool includeLoops = true)
            => t == null ? 0f : includeLoops ? t.elapsed : t.elapsed - t.completedLoops * t.duration;
        public static int CompletedLoops(this Tween t) => t?.completedLoops ?? 0;

        // Stops the tween; with complete=true it first jumps to the end (firing OnComplete).
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (t.sequenceParent != null) { Debug.LogWarning("DOTween: a nested tween can't be killed on its own; kill its sequence"); return; }
            t.Kill(complete, true);
        }

        // Jumps to the end and fires OnComplete (no effect with infinite loops or on a nested tween).
        public static void Complete(this Tween t) => t?.Complete();
        public static void Complete(this Tween t, bool withCallbacks) => t?.Complete();

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.isPlaying && t.sequenceParent == null) { t.isPlaying = false; t.onPause?.Invoke(); }
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.isPlaying && !t.isComplete && t.sequenceParent == null) { t.isPlaying = true; t.onPlay?.Invoke(); }
            return t;
        }

        public static void TogglePause(this Tween t) { if (t != null && t.isPlaying) t.Pause(); else t.Play(); }

        // Back to the start (values too, once started) and playing again, delay included.
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active || t.sequenceParent != null) return;
            t.Rewind(includeDelay);
            t.isPlaying = true;
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active || t.sequenceParent != null) return;
            if (t.startedUp) t.Goto(0f);
            t.elapsed = 0f;
            t.completedLoops = 0;
            t.isComplete = false;
            t.isPlaying = false;
            if (includeDelay) t.delayElapsed = 0f;
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.position, v => target.position = v, endValue, duration).SetTarget(target);

        public static TweenerCore<Quaternion> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            var t = new TweenerCore<Quaternion>(() => target.localRotation, v => target.localRotation = v, endValue, duration,
                Quaternion.SlerpUnclamped, Quaternion.Angle, (a, b) => a * b);
            return t.SetTarget(target);
        }

        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration)
            => DOTween.To(() => target.alpha, v => target.alpha = v, endValue, duration).SetTarget(target);

        public static TweenerCore<float> DOValue(this Slider target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.value, v => target.value = snapping ? Mathf.Round(v) : v, endValue, duration).SetTarget(target);
    }
}
