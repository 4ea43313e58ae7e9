// Stand-in for UnityEngine.Gradient, GradientColorKey, GradientAlphaKey and GradientMode (no engine here):
// colour and alpha keys blended linearly (or held, in Fixed mode). Serialized form (JsonUtility):
// {"m_ColorKeys":[{"color":{"r":1,"g":1,"b":1,"a":1},"time":0}],"m_AlphaKeys":[{"alpha":1,"time":0}],"m_Mode":0}.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum GradientMode { Blend = 0, Fixed = 1 }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient : IEquatable<Gradient>
    {
        [SerializeField] private GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        [SerializeField] private GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        [SerializeField] private GradientMode m_Mode = GradientMode.Blend;

        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])(m_ColorKeys ?? new GradientColorKey[0]).Clone();
            set { var l = new List<GradientColorKey>(value ?? new GradientColorKey[0]); l.Sort((a, b) => a.time.CompareTo(b.time)); m_ColorKeys = l.ToArray(); }
        }
        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])(m_AlphaKeys ?? new GradientAlphaKey[0]).Clone();
            set { var l = new List<GradientAlphaKey>(value ?? new GradientAlphaKey[0]); l.Sort((a, b) => a.time.CompareTo(b.time)); m_AlphaKeys = l.ToArray(); }
        }
        public GradientMode mode { get => m_Mode; set => m_Mode = value; }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        public Color Evaluate(float time)
        {
            var c = Sample(m_ColorKeys, time, k => k.time, k => (Vector4)k.color, Vector4.one);
            var a = Sample(m_AlphaKeys, time, k => k.time, k => new Vector4(k.alpha, 0f, 0f, 0f), Vector4.one);
            return new Color(c.x, c.y, c.z, a.x);
        }

        private Vector4 Sample<T>(T[] keys, float time, Func<T, float> timeOf, Func<T, Vector4> valueOf, Vector4 none)
        {
            if (keys == null || keys.Length == 0) return none;
            if (time <= timeOf(keys[0])) return valueOf(keys[0]);
            for (var i = 1; i < keys.Length; i++)
            {
                float t0 = timeOf(keys[i - 1]), t1 = timeOf(keys[i]);
                if (time > t1) continue;
                if (m_Mode == GradientMode.Fixed) return valueOf(keys[i]);
                var s = t1 > t0 ? (time - t0) / (t1 - t0) : 1f;
                return Vector4.LerpUnclamped(valueOf(keys[i - 1]), valueOf(keys[i]), s);
            }
            return valueOf(keys[keys.Length - 1]);
        }

        public bool Equals(Gradient other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (m_Mode != other.m_Mode || m_ColorKeys.Length != other.m_ColorKeys.Length || m_AlphaKeys.Length != other.m_AlphaKeys.Length) return false;
            for (var i = 0; i < m_ColorKeys.Length; i++) if (!m_ColorKeys[i].Equals(other.m_ColorKeys[i])) return false;
            for (var i = 0; i < m_AlphaKeys.Length; i++) if (!m_AlphaKeys[i].Equals(other.m_AlphaKeys[i])) return false;
            return true;
        }
        public override bool Equals(object o) => Equals(o as Gradient);
        public override int GetHashCode() => m_ColorKeys.Length ^ (m_AlphaKeys.Length << 4);
    }
}
