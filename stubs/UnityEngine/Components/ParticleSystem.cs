// Stand-in for UnityEngine.ParticleSystem (no engine here): holds its module settings and a play state that
// runs on the engine clock (a non-looping system stops after duration + start lifetime); no particles are simulated.
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }

    [Serializable]
    public struct MinMaxCurve
    {
        public ParticleSystemCurveMode mode;
        public float constantMin, constantMax, curveMultiplier;
        public AnimationCurve curveMin, curveMax;

        public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = constant; curveMultiplier = 1f; curveMin = curveMax = null; }

        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }

    [Serializable]
    public struct MinMaxGradient
    {
        public ParticleSystemGradientMode mode;
        public Color colorMin, colorMax;
        public Gradient gradientMin, gradientMax;

        public MinMaxGradient(Color color) { mode = ParticleSystemGradientMode.Color; colorMin = colorMax = color; gradientMin = gradientMax = null; }
        public MinMaxGradient(Gradient gradient) { mode = ParticleSystemGradientMode.Gradient; colorMin = colorMax = Color.white; gradientMin = null; gradientMax = gradient; }

        public Color color { get => colorMax; set => colorMax = value; }
        public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
    }

    public sealed class ParticleSystem : Component
    {
        // Module settings live in the system; the module structs are views onto them (as in Unity).
        internal float m_Duration = 5f, m_SimulationSpeed = 1f;
        /// <summary>
        /// playOnAwake is only stored and nothing here reads it. Unity starts the system when its
        /// object becomes active; in this stub nothing plays until Play or Simulate is called.
        /// </summary>
        internal bool m_Loop = true, m_PlayOnAwake = true, m_EmissionEnabled = true;
        internal MinMaxCurve m_StartDelay = 0f, m_StartLifetime = 5f;
        internal MinMaxGradient m_StartColor = Color.white, m_ColorOverTrail = Color.white;

        [NonSerialized] bool m_Playing, m_Paused, m_Emitting;
        [NonSerialized] float m_StartedAt, m_TimeAtPause;
        [NonSerialized] int m_Emitted;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public TrailModule trails => new TrailModule(this);

        float Elapsed => m_Paused ? m_TimeAtPause : (Time.time - m_StartedAt) * m_SimulationSpeed;
        /// <summary>
        /// Only the constants are read, so a start delay or lifetime in curve mode counts its
        /// constantMax. Unity evaluates the curves instead.
        /// </summary>
        float RunLength => m_Duration + m_StartDelay.constantMax + m_StartLifetime.constantMax;
        void Refresh()
        {
            if (m_Playing && !m_Loop && !m_Paused && Elapsed >= RunLength) { m_Playing = false; m_Emitting = false; }
            if (m_Playing && !m_Loop && Elapsed >= m_Duration + m_StartDelay.constantMax) m_Emitting = false;
        }

        public bool isPlaying { get { Refresh(); return m_Playing && !m_Paused; } }
        public float time
        {
            get { Refresh(); if (!m_Playing && !m_Paused) return 0f; var e = Elapsed; return m_Loop && m_Duration > 0f ? e % m_Duration : Math.Min(e, m_Duration); }
            set { if (m_Paused) m_TimeAtPause = value; else m_StartedAt = Time.time - value / Math.Max(1e-6f, m_SimulationSpeed); }
        }

        ParticleSystem[] Targets(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var p in Targets(withChildren))
            {
                if (p.m_Paused) { p.m_Paused = false; p.m_StartedAt = Time.time - p.m_TimeAtPause / Math.Max(1e-6f, p.m_SimulationSpeed); }
                else if (!p.isPlaying) p.m_StartedAt = Time.time;
                p.m_Playing = true; p.m_Emitting = true;
            }
        }
        public void Stop() => Stop(true, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var p in Targets(withChildren))
            {
                p.m_Playing = false; p.m_Paused = false; p.m_Emitting = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.m_Emitted = 0;
            }
        }
        public void Simulate(float t, bool withChildren, bool restart) => Simulate(t, withChildren, restart, true);
        // Advances (or, with restart, rewinds to 0 and advances) to t and leaves the system paused there.
        public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
        {
            foreach (var p in Targets(withChildren))
            {
                var baseTime = restart || !(p.m_Playing || p.m_Paused) ? 0f : p.Elapsed;
                if (restart) p.m_Emitted = 0;
                p.m_Playing = true; p.m_Emitting = true; p.m_Paused = true; p.m_TimeAtPause = baseTime + t;
            }
        }

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public float duration { get => m_System.m_Duration; set => m_System.m_Duration = value; }
            public bool loop { get => m_System.m_Loop; set => m_System.m_Loop = value; }
            public bool playOnAwake { get => m_System.m_PlayOnAwake; set => m_System.m_PlayOnAwake = value; }
            public float simulationSpeed { get => m_System.m_SimulationSpeed; set { var t = m_System.Elapsed; m_System.m_SimulationSpeed = value; m_System.time = t; } }
            public MinMaxGradient startColor { get => m_System.m_StartColor; set => m_System.m_StartColor = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get => m_System.m_EmissionEnabled; set => m_System.m_EmissionEnabled = value; }
        }

        public struct TrailModule
        {
            readonly ParticleSystem m_System;
            internal TrailModule(ParticleSystem system) { m_System = system; }
            public MinMaxGradient colorOverTrail { get => m_System.m_ColorOverTrail; set => m_System.m_ColorOverTrail = value; }
        }
    }
}
