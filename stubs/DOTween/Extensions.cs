// Stand-in for DOTween's TweenSettingsExtensions, TweenExtensions and shortcut extensions (no plugin here): chained settings, control calls and the shortcuts the game uses.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.easeType = ease; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { if (t != null && !t.startedUp) t.isSpeedBased = isSpeedBased; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;

        // Stops the tween; with complete=true it first jumps to the end (firing OnComplete).
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (t.sequenceParent != null) { Debug.LogWarning("DOTween: a nested tween can't be killed on its own; kill its sequence"); return; }
            t.Kill(complete, true);
        }

        // Jumps to the end and fires OnComplete (no effect with infinite loops or on a nested tween).
        public static void Complete(this Tween t) => t?.Complete();

    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored in this stub, unlike DOTween, where true rounds each
        /// tweened position value to whole numbers.
        /// </summary>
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
