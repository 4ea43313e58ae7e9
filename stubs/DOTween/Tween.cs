// Stand-in for DOTween's Tween, Tweener, TweenerCore and Sequence (no plugin here): timed, eased values with delays, loops, callbacks and nested timelines.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object target;
        public float timeScale = 1f;
        public TweenCallback onStart, onPlay, onUpdate, onStepComplete, onComplete, onKill;

        internal bool active = true, isPlaying = true, isComplete, startedUp, isSpeedBased, isRelative, ignoreTimeScale;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal float delay, delayElapsed, duration, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType;
        internal float easeOvershootOrAmplitude = 1.70158f, easePeriod;
        internal Sequence sequenceParent;
        private const float Epsilon = 1e-4f;

        protected Tween(float duration, Ease ease)
        {
            this.duration = duration;
            easeType = ease;
            DOTween.Register(this);
        }

        // Whole length of the timeline without the delay (infinite with infinite loops).
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal void Advance(float dt)
        {
            if (!startedUp && delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            Goto(elapsed + dt);
        }

        // Moves the tween to a time (delay excluded) and fires the callbacks passed on the way.
        internal void Goto(float time)
        {
            if (!startedUp)
            {
                startedUp = true;
                Startup();
                onStart?.Invoke();
                onPlay?.Invoke();
                if (!active) return;
            }
            int before = completedLoops;
            // Float frame times add up to a hair under a whole second, so ends are matched with a small tolerance.
            bool done = loops >= 0 && time + Epsilon >= FullDuration;
            int loopIndex;
            float t;
            if (done) { time = FullDuration; completedLoops = loops; loopIndex = Math.Max(0, loops - 1); t = duration; }
            else if (duration <= 0f) { completedLoops++; loopIndex = completedLoops - 1; t = 0f; }
            else { completedLoops = (int)((time + Epsilon) / duration); loopIndex = completedLoops; t = Math.Max(0f, time - completedLoops * duration); }
            elapsed = time;
            if (!done) isComplete = false;
            Apply(loopIndex, t);
            onUpdate?.Invoke();
            for (int i = before; i < completedLoops && active; i++) onStepComplete?.Invoke();
            if (done && !isComplete && active)
            {
                isComplete = true;
                isPlaying = false;
                onComplete?.Invoke();
                if (autoKill && sequenceParent == null) Kill(false, true);
            }
        }

        // Eased 0..1 factor of a loop at time t, playing the odd loops backwards for Yoyo.
        internal float Factor(int loopIndex, float t)
        {
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) t = duration - t;
            if (duration <= 0f) return loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? 0f : 1f;
            return EaseCurves.Evaluate(easeType, t, duration, easeOvershootOrAmplitude, easePeriod);
        }

        internal abstract void Startup();
        internal abstract void Apply(int loopIndex, float t);

        internal void Kill(bool complete, bool withCallbacks)
        {
            if (!active) return;
            if (complete) Complete();
            if (!active) return;
            active = false;
            isPlaying = false;
            if (withCallbacks) onKill?.Invoke();
            if (this is Sequence s) foreach (var c in s.children) c.tween?.Kill(false, withCallbacks);
        }

        internal void Complete()
        {
            if (!active || isComplete || loops < 0 || sequenceParent != null) return;
            Goto(FullDuration);
        }
    }

    public abstract class Tweener : Tween
    {
        protected Tweener(float duration) : base(duration, DOTween.defaultEaseType) { }
    }

    /// <summary>
    /// A single type argument covers both the stored and the tweened value; DOTween's
    /// TweenerCore&lt;T1, T2, TPlugOptions&gt; takes separate value types plus a plugin-options
    /// type.
    /// </summary>
    public class TweenerCore<T> : Tweener
    {
        public T startValue, endValue, changeValue;
        public DOGetter<T> getter;
        public DOSetter<T> setter;
        internal Action<TweenerCore<T>> afterStartup;
        private readonly Func<T, T, float, T> _lerp;
        private readonly Func<T, T, float> _distance;
        private readonly Func<T, T, T> _add;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, float> distance, Func<T, T, T> add) : base(duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            _lerp = lerp;
            _distance = distance;
            _add = add;
        }

        // Reads the start value when the tween starts (after its delay); a speed-based duration becomes distance / speed.
        internal override void Startup()
        {
            startValue = getter();
            if (isRelative) endValue = _add(startValue, endValue);
            afterStartup?.Invoke(this);
            if (loopType == LoopType.Incremental) changeValue = _add(endValue, _lerp(default, startValue, -1f));
            if (isSpeedBased) duration = duration > 0f ? _distance(startValue, endValue) / duration : 0f;
        }

        internal override void Apply(int loopIndex, float t)
        {
            var value = _lerp(startValue, endValue, Factor(loopIndex, t));
            if (loopType == LoopType.Incremental && loopIndex > 0) value = _add(value, _lerp(default, changeValue, loopIndex));
            setter(value);
        }
    }

    public sealed class Sequence : Tween
    {
        // A nested tween or a callback at a time of the timeline.
        internal struct Child { public float start; public Tween tween; public TweenCallback callback; }
        internal readonly List<Child> children = new List<Child>();
        private float _lastInsert, _lastPos = -1f;
        private int _lastLoop;

        internal Sequence() : base(0f, Ease.Linear) { }

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            if (!CanAdd(t)) return this;
            DOTween.Unregister(t);
            t.sequenceParent = this;
            t.isPlaying = true;
            children.Add(new Child { start = atPosition, tween = t });
            _lastInsert = atPosition;
            duration = Math.Max(duration, atPosition + t.delay + t.FullDuration);
            return this;
        }

        private bool CanAdd(Tween t)
        {
            if (t == null || !t.active || t.sequenceParent != null || t.startedUp || t.loops < 0 || t == this)
            {
                UnityEngine.Debug.LogWarning("DOTween: this tween can't be added to a sequence (null, killed, started, nested already or infinitely looped)");
                return false;
            }
            return true;
        }

        internal override void Startup() { }

        // Drives the nested tweens and callbacks to the (eased) timeline position of this loop.
        internal override void Apply(int loopIndex, float t)
        {
            float pos = duration <= 0f ? duration : Factor(loopIndex, t) * duration;
            if (loopIndex != _lastLoop) { _lastLoop = loopIndex; if (loopType != LoopType.Yoyo) _lastPos = -1f; }
            var items = children.ToArray();
            Array.Sort(items.Select((c, i) => (c.start, i)).ToArray(), items);
            foreach (var c in items)
            {
                if (!active) return;
                if (c.tween == null) { if (c.start > _lastPos && c.start <= pos) c.callback?.Invoke(); continue; }
                var n = c.tween;
                float local = pos - c.start - n.delay;
                if (local < 0f) { if (n.startedUp && n.elapsed > 0f) n.Goto(0f); }
                else if (!(n.isComplete && local >= n.FullDuration)) n.Goto(local);
            }
            _lastPos = pos;
        }
    }
}
