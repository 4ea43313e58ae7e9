// Stand-in for UnityEngine.AnimationCurve and Keyframe (no engine here): keyed curves evaluated
// with cubic Hermite interpolation from the keys' tangents, as Unity does (weights are not modelled).
// Serialized form (JsonUtility): {"m_Curve":[{"time":0,"value":0,"inSlope":0,"outSlope":1}, ...],
// "m_PreInfinity":2,"m_PostInfinity":2} where infinity 0 = ping-pong, 1 = loop, 2 = clamp (Unity's own layout).
using System;
using System.Collections.Generic;

namespace UnityEngine
{

    public enum WeightedMode { None = 0, In = 1, Out = 2, Both = 3 }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        [SerializeField] private float inSlope;
        [SerializeField] private float outSlope;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; inSlope = inTangent; outSlope = outTangent;
            inWeight = 1f / 3f; outWeight = 1f / 3f; weightedMode = WeightedMode.None;
        }

        public float inTangent { get => inSlope; set => inSlope = value; }
        public float outTangent { get => outSlope; set => outSlope = value; }
        /// <summary>
        /// The weights and weighted mode are plain properties, so they are not serialized here,
        /// unlike Unity's Keyframe, which serializes them along with the time, value and tangents.
        /// </summary>
        public float inWeight { get; set; }
        public float outWeight { get; set; }
        public WeightedMode weightedMode { get; set; }
    }

    [Serializable]
    public class AnimationCurve : IEquatable<AnimationCurve>
    {
        [SerializeField] private Keyframe[] m_Curve = new Keyframe[0];
        [SerializeField] private int m_PreInfinity = 2;
        [SerializeField] private int m_PostInfinity = 2;

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => (Keyframe[])(m_Curve ?? new Keyframe[0]).Clone();
            set
            {
                var list = new List<Keyframe>(value ?? new Keyframe[0]);
                list.Sort((a, b) => a.time.CompareTo(b.time));
                m_Curve = list.ToArray();
            }
        }
        public int length => m_Curve?.Length ?? 0;

        public float Evaluate(float time)
        {
            var k = m_Curve;
            if (k == null || k.Length == 0) return 0f;
            if (k.Length == 1) return k[0].value;
            float start = k[0].time, end = k[k.Length - 1].time, span = end - start;
            if (time < start || time > end)
            {
                var mode = time < start ? m_PreInfinity : m_PostInfinity;
                if (span <= 0f || mode == 2) return time < start ? k[0].value : k[k.Length - 1].value;
                time = start + (mode == 1 ? Mathf.Repeat(time - start, span) : Mathf.PingPong(time - start, span));
            }
            var i = 0;
            while (i < k.Length - 2 && time > k[i + 1].time) i++;
            return Hermite(k[i], k[i + 1], time);
        }

        private static float Hermite(Keyframe a, Keyframe b, float time)
        {
            var dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            var s = (time - a.time) / dt;
            float s2 = s * s, s3 = s2 * s;
            var m0 = a.outTangent * dt;
            var m1 = b.inTangent * dt;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * m0 + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * m1;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            var t = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }

        public bool Equals(AnimationCurve other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (length != other.length || m_PreInfinity != other.m_PreInfinity || m_PostInfinity != other.m_PostInfinity) return false;
            for (var i = 0; i < length; i++) if (!m_Curve[i].Equals(other.m_Curve[i])) return false;
            return true;
        }
        public override bool Equals(object o) => Equals(o as AnimationCurve);
        public override int GetHashCode() => length.GetHashCode();
    }
}
