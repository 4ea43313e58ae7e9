// Stand-in for UnityEngine.ParticleSystem (no engine here): holds its module settings and a play state that
// runs on the engine clock (a non-looping system stops after duration + start lifetime); no particles are simulated.
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }

    [Serializable]
    public struct MinMaxCurve
    {
        public ParticleSystemCurveMode mode;
        public float constantMin, constantMax, curveMultiplier;
        public AnimationCurve curveMin, curveMax;

        public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = constant; curveMultiplier = 1f; curveMin = curveMax = null; }
        public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = 1f; curveMin = curveMax = null; }
        public MinMaxCurve(float multiplier, AnimationCurve curve) { mode = ParticleSystemCurveMode.Curve; constantMin = constantMax = 0f; curveMultiplier = multiplier; curveMin = null; curveMax = curve; }

        public float constant { get => constantMax; set { constantMin = constantMax = value; } }
        public AnimationCurve curve { get => curveMax; set => curveMax = value; }
        public float Evaluate(float time) => Evaluate(time, 1f);
        public float Evaluate(float time, float lerpFactor) => mode switch
        {
            ParticleSystemCurveMode.Constant => constantMax,
            ParticleSystemCurveMode.TwoConstants => Mathf.Lerp(constantMin, constantMax, lerpFactor),
            ParticleSystemCurveMode.Curve => (curveMax?.Evaluate(time) ?? 0f) * curveMultiplier,
            _ => Mathf.Lerp(curveMin?.Evaluate(time) ?? 0f, curveMax?.Evaluate(time) ?? 0f, lerpFactor) * curveMultiplier,
        };
        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }

    [Serializable]
    public struct MinMaxGradient
    {
        public ParticleSystemGradientMode mode;
        public Color colorMin, colorMax;
        public Gradient gradientMin, gradientMax;

        public MinMaxGradient(Color color) { mode = ParticleSystemGradientMode.Color; colorMin = colorMax = color; gradientMin = gradientMax = null; }
        public MinMaxGradient(Color min, Color max) { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; gradientMin = gradientMax = null; }
        public MinMaxGradient(Gradient gradient) { mode = ParticleSystemGradientMode.Gradient; colorMin = colorMax = Color.white; gradientMin = null; gradientMax = gradient; }
        public MinMaxGradient(Gradient min, Gradient max) { mode = ParticleSystemGradientMode.TwoGradients; colorMin = colorMax = Color.white; gradientMin = min; gradientMax = max; }

        public Color color { get => colorMax; set => colorMax = value; }
        public Gradient gradient { get => gradientMax; set => gradientMax = value; }
        public Color Evaluate(float time) => Evaluate(time, 1f);
        public Color Evaluate(float time, float lerpFactor) => mode switch
        {
            ParticleSystemGradientMode.Color => colorMax,
            ParticleSystemGradientMode.TwoColors => Color.Lerp(colorMin, colorMax, lerpFactor),
            ParticleSystemGradientMode.Gradient or ParticleSystemGradientMode.RandomColor => gradientMax?.Evaluate(time) ?? Color.white,
            _ => Color.Lerp(gradientMin?.Evaluate(time) ?? Color.white, gradientMax?.Evaluate(time) ?? Color.white, lerpFactor),
        };
        public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
    }

    public sealed class ParticleSystem : Component
    {
        // Module settings live in the system; the module structs are views onto them (as in Unity).
        internal float m_Duration = 5f, m_SimulationSpeed = 1f, m_GravityModifier, m_RateOverDistance, m_TrailRatio = 1f;
        internal bool m_Loop = true, m_PlayOnAwake = true, m_Prewarm, m_EmissionEnabled = true, m_TrailsEnabled;
        internal int m_MaxParticles = 1000;
        internal MinMaxCurve m_StartDelay = 0f, m_StartLifetime = 5f, m_StartSpeed = 5f, m_StartSize = 1f, m_StartRotation = 0f, m_RateOverTime = 10f, m_TrailLifetime = 1f, m_TrailWidth = 1f;
        internal MinMaxGradient m_StartColor = Color.white, m_ColorOverTrail = Color.white, m_TrailColorOverLifetime = Color.white;
        internal ParticleSystemSimulationSpace m_SimulationSpace;
        internal ParticleSystemScalingMode m_ScalingMode = ParticleSystemScalingMode.Local;

        [NonSerialized] bool m_Playing, m_Paused, m_Emitting;
        [NonSerialized] float m_StartedAt, m_TimeAtPause;
        [NonSerialized] int m_Emitted;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public TrailModule trails => new TrailModule(this);

        float Elapsed => m_Paused ? m_TimeAtPause : (Time.time - m_StartedAt) * m_SimulationSpeed;
        float RunLength => m_Duration + m_StartDelay.constantMax + m_StartLifetime.constantMax;
        void Refresh()
        {
            if (m_Playing && !m_Loop && !m_Paused && Elapsed >= RunLength) { m_Playing = false; m_Emitting = false; }
            if (m_Playing && !m_Loop && Elapsed >= m_Duration + m_StartDelay.constantMax) m_Emitting = false;
        }

        public bool isPlaying { get { Refresh(); return m_Playing && !m_Paused; } }
        public bool isPaused => m_Paused;
        public bool isStopped { get { Refresh(); return !m_Playing && !m_Paused; } }
        public bool isEmitting { get { Refresh(); return m_Emitting && !m_Paused; } }
        public float time
        {
            get { Refresh(); if (!m_Playing && !m_Paused) return 0f; var e = Elapsed; return m_Loop && m_Duration > 0f ? e % m_Duration : Math.Min(e, m_Duration); }
            set { if (m_Paused) m_TimeAtPause = value; else m_StartedAt = Time.time - value / Math.Max(1e-6f, m_SimulationSpeed); }
        }
        public int particleCount { get { Refresh(); return m_Playing || m_Paused ? m_Emitted : 0; } }
        public bool useAutoRandomSeed { get; set; } = true;
        public uint randomSeed { get; set; }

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
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var p in Targets(withChildren))
            {
                p.m_Playing = false; p.m_Paused = false; p.m_Emitting = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.m_Emitted = 0;
            }
        }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren)
        {
            foreach (var p in Targets(withChildren))
                if (p.isPlaying) { p.m_TimeAtPause = p.Elapsed; p.m_Paused = true; }
        }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { foreach (var p in Targets(withChildren)) p.m_Emitted = 0; }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) { foreach (var p in Targets(withChildren)) if (p.isPlaying || p.m_Paused) return true; return false; }
        public void Emit(int count) { m_Emitted = Math.Min(m_MaxParticles, m_Emitted + Math.Max(0, count)); }
        public void Simulate(float t) => Simulate(t, true, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true, true);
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
            public bool prewarm { get => m_System.m_Prewarm; set => m_System.m_Prewarm = value; }
            public bool playOnAwake { get => m_System.m_PlayOnAwake; set => m_System.m_PlayOnAwake = value; }
            public float simulationSpeed { get => m_System.m_SimulationSpeed; set { var t = m_System.Elapsed; m_System.m_SimulationSpeed = value; m_System.time = t; } }
            public float gravityModifierMultiplier { get => m_System.m_GravityModifier; set => m_System.m_GravityModifier = value; }
            public MinMaxCurve gravityModifier { get => m_System.m_GravityModifier; set => m_System.m_GravityModifier = value.constant; }
            public int maxParticles { get => m_System.m_MaxParticles; set => m_System.m_MaxParticles = value; }
            public MinMaxCurve startDelay { get => m_System.m_StartDelay; set => m_System.m_StartDelay = value; }
            public MinMaxCurve startLifetime { get => m_System.m_StartLifetime; set => m_System.m_StartLifetime = value; }
            public MinMaxCurve startSpeed { get => m_System.m_StartSpeed; set => m_System.m_StartSpeed = value; }
            public MinMaxCurve startSize { get => m_System.m_StartSize; set => m_System.m_StartSize = value; }
            public MinMaxCurve startRotation { get => m_System.m_StartRotation; set => m_System.m_StartRotation = value; }
            public MinMaxGradient startColor { get => m_System.m_StartColor; set => m_System.m_StartColor = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => m_System.m_SimulationSpace; set => m_System.m_SimulationSpace = value; }
            public ParticleSystemScalingMode scalingMode { get => m_System.m_ScalingMode; set => m_System.m_ScalingMode = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get => m_System.m_EmissionEnabled; set => m_System.m_EmissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => m_System.m_RateOverTime; set => m_System.m_RateOverTime = value; }
            public float rateOverTimeMultiplier { get => m_System.m_RateOverTime.constant; set { var c = m_System.m_RateOverTime; c.constant = value; m_System.m_RateOverTime = c; } }
            public MinMaxCurve rateOverDistance { get => m_System.m_RateOverDistance; set => m_System.m_RateOverDistance = value.constant; }
        }

        public struct TrailModule
        {
            readonly ParticleSystem m_System;
            internal TrailModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get => m_System.m_TrailsEnabled; set => m_System.m_TrailsEnabled = value; }
            public float ratio { get => m_System.m_TrailRatio; set => m_System.m_TrailRatio = value; }
            public MinMaxCurve lifetime { get => m_System.m_TrailLifetime; set => m_System.m_TrailLifetime = value; }
            public MinMaxCurve widthOverTrail { get => m_System.m_TrailWidth; set => m_System.m_TrailWidth = value; }
            public MinMaxGradient colorOverLifetime { get => m_System.m_TrailColorOverLifetime; set => m_System.m_TrailColorOverLifetime = value; }
            public MinMaxGradient colorOverTrail { get => m_System.m_ColorOverTrail; set => m_System.m_ColorOverTrail = value; }
        }
    }
}
