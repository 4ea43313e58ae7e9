// Stand-in for UnityEngine.Animator and its companions (no engine here): the animator keeps the state played
// (Play/CrossFade, per layer) and the parameters set; a state's normalizedTime runs on the frame clock
// (each state taken as 1 second long, times speed). There is no state machine: triggers and bools only hold values.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; } = "";
        public AnimatorControllerParameterType type { get; set; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal int m_ShortName, m_FullPath, m_Tag;
        internal float m_NormalizedTime, m_Length, m_Speed;
        internal bool m_Loop;

        internal AnimatorStateInfo(string layerName, string state, float normalizedTime, float speed)
        {
            m_ShortName = Animator.StringToHash(state);
            m_FullPath = Animator.StringToHash(layerName + "." + state);
            m_Tag = 0; m_NormalizedTime = normalizedTime; m_Length = 1f; m_Speed = speed; m_Loop = false;
        }

        // Unity matches either the layer-qualified path ("Base Layer.Idle") or the short name ("Idle").
        public bool IsName(string name) { var h = Animator.StringToHash(name); return m_FullPath != 0 && (h == m_FullPath || h == m_ShortName); }
        public float normalizedTime => m_NormalizedTime;
    }

    public class Animator : Behaviour
    {
        sealed class LayerState { public string state; public float time; }

        Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();
        Dictionary<int, AnimatorControllerParameter> m_Params = new Dictionary<int, AnimatorControllerParameter>();
        List<int> m_ParamOrder = new List<int>();
        Dictionary<int, object> m_Values = new Dictionary<int, object>();

        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }

        // Unity's hash: CRC-32 (IEEE) of the UTF-8 name.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (var k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        // ---- parameters ----
        public AnimatorControllerParameter[] parameters
        {
            get { var r = new AnimatorControllerParameter[m_ParamOrder.Count]; for (var i = 0; i < r.Length; i++) r[i] = m_Params[m_ParamOrder[i]]; return r; }
        }

        void Set(string name, AnimatorControllerParameterType type, object value)
        {
            var id = StringToHash(name);
            m_Names[id] = name;
            if (!m_Params.ContainsKey(id)) { m_Params[id] = new AnimatorControllerParameter { name = name, type = type }; m_ParamOrder.Add(id); }
            m_Values[id] = value;
        }
        T Get<T>(int id) => m_Values.TryGetValue(id, out var v) && v is T t ? t : default;

        public void SetBool(string name, bool value) => Set(name, AnimatorControllerParameterType.Bool, value);
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public void SetFloat(string name, float value) => Set(name, AnimatorControllerParameterType.Float, value);
        public void SetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, true);
        public void ResetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, false);

        // ---- states ----
        LayerState Layer(int layer)
        {
            if (layer < 0) layer = 0;
            if (!m_Layers.TryGetValue(layer, out var l)) { l = new LayerState(); m_Layers[layer] = l; }
            return l;
        }
        public string GetLayerName(int layerIndex) => layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            var l = Layer(layer);
            // A name given as a path ("Base Layer.Idle") keeps only the state's own name.
            var dot = stateName?.LastIndexOf('.') ?? -1;
            var state = dot >= 0 ? stateName.Substring(dot + 1) : stateName ?? "";
            if (float.IsNegativeInfinity(normalizedTime)) { if (l.state != state) l.time = 0f; }
            else l.time = normalizedTime;
            l.state = state;
            m_Names[StringToHash(state)] = state;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName, -1, float.NegativeInfinity);

        // States played by hash are remembered by name when that name has been seen (played, or a parameter).
        Dictionary<int, string> m_Names = new Dictionary<int, string>();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!m_Layers.TryGetValue(Math.Max(0, layerIndex), out var l) || string.IsNullOrEmpty(l.state)) return default;
            return new AnimatorStateInfo(GetLayerName(layerIndex), l.state, l.time, speed);
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;

        // Advances the states' normalized time (each state taken as 1 second long).
        public void Update(float deltaTime)
        {
            foreach (var l in m_Layers.Values) if (l.state != null) l.time += deltaTime * speed;
        }
        void Update()
        {
            Update(updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }
    }

}
