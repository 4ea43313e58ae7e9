// Stand-in for UnityEngine.Animator and its companions (no engine here): the animator keeps the state played
// (Play/CrossFade, per layer) and the parameters set; a state's normalizedTime runs on the frame clock
// (each state taken as 1 second long, times speed). There is no state machine: triggers and bools only hold values.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; } = "";
        public int nameHash => Animator.StringToHash(name);
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public class Motion : Object { }

    public sealed class AnimationClip : Motion
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        public bool isLooping { get; set; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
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
        public bool IsTag(string tag) => m_FullPath != 0 && Animator.StringToHash(tag) == m_Tag;
        public int fullPathHash => m_FullPath;
        public int nameHash => m_FullPath;
        public int shortNameHash => m_ShortName;
        public int tagHash => m_Tag;
        public float normalizedTime => m_NormalizedTime;
        public float length => m_Length;
        public float speed => m_Speed;
        public float speedMultiplier => 1f;
        public bool loop => m_Loop;
    }

    public struct AnimatorTransitionInfo
    {
        public bool IsName(string name) => false;
        public bool IsUserName(string name) => false;
        public int fullPathHash => 0;
        public int nameHash => 0;
        public int userNameHash => 0;
        public float normalizedTime => 0f;
        public bool anyState => false;
    }

    public class Animator : Behaviour
    {
        sealed class LayerState { public string state; public float time; public float weight = 1f; }

        Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();
        Dictionary<int, AnimatorControllerParameter> m_Params = new Dictionary<int, AnimatorControllerParameter>();
        List<int> m_ParamOrder = new List<int>();
        Dictionary<int, object> m_Values = new Dictionary<int, object>();

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool fireEvents { get; set; } = true;
        public bool logWarnings { get; set; } = true;
        public bool isInitialized => gameObject != null && gameObject.activeInHierarchy;
        public bool hasBoundPlayables => false;
        public bool isHuman => false;
        public int layerCount => Math.Max(1, m_Layers.Count);
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;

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
        public int parameterCount => m_ParamOrder.Count;
        public AnimatorControllerParameter GetParameter(int index) => m_Params[m_ParamOrder[index]];

        void Set(string name, AnimatorControllerParameterType type, object value)
        {
            var id = StringToHash(name);
            m_Names[id] = name;
            if (!m_Params.ContainsKey(id)) { m_Params[id] = new AnimatorControllerParameter { name = name, type = type }; m_ParamOrder.Add(id); }
            m_Values[id] = value;
        }
        void Set(int id, AnimatorControllerParameterType type, object value)
        {
            if (!m_Params.ContainsKey(id)) { m_Params[id] = new AnimatorControllerParameter { name = id.ToString(), type = type }; m_ParamOrder.Add(id); }
            m_Values[id] = value;
        }
        T Get<T>(int id) => m_Values.TryGetValue(id, out var v) && v is T t ? t : default;

        public void SetBool(string name, bool value) => Set(name, AnimatorControllerParameterType.Bool, value);
        public void SetBool(int id, bool value) => Set(id, AnimatorControllerParameterType.Bool, value);
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float value) => Set(name, AnimatorControllerParameterType.Float, value);
        public void SetFloat(int id, float value) => Set(id, AnimatorControllerParameterType.Float, value);
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public void SetFloat(int id, float value, float dampTime, float deltaTime) => SetFloat(id, value);
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int value) => Set(name, AnimatorControllerParameterType.Int, value);
        public void SetInteger(int id, int value) => Set(id, AnimatorControllerParameterType.Int, value);
        public int GetInteger(string name) => Get<int>(StringToHash(name));
        public int GetInteger(int id) => Get<int>(id);
        public void SetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, true);
        public void SetTrigger(int id) => Set(id, AnimatorControllerParameterType.Trigger, true);
        public void ResetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, false);
        public void ResetTrigger(int id) => Set(id, AnimatorControllerParameterType.Trigger, false);
        public bool IsParameterControlledByCurve(string name) => false;
        public bool IsParameterControlledByCurve(int id) => false;

        // ---- states ----
        LayerState Layer(int layer)
        {
            if (layer < 0) layer = 0;
            if (!m_Layers.TryGetValue(layer, out var l)) { l = new LayerState(); m_Layers[layer] = l; }
            return l;
        }
        public string GetLayerName(int layerIndex) => layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex;
        public int GetLayerIndex(string layerName) => layerName == "Base Layer" ? 0 : layerName != null && layerName.StartsWith("Layer ") && int.TryParse(layerName.Substring(6), out var i) ? i : -1;
        public float GetLayerWeight(int layerIndex) => layerIndex == 0 ? 1f : Layer(layerIndex).weight;
        public void SetLayerWeight(int layerIndex, float weight) => Layer(layerIndex).weight = weight;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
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
        public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer, float normalizedTime) => Play(NameOf(stateNameHash), layer, normalizedTime);
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) => Play(stateName, layer, fixedTime);

        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName, -1, float.NegativeInfinity);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) => Play(stateName, layer, normalizedTimeOffset);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => Play(stateHashName, layer, normalizedTimeOffset);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) => Play(stateName, layer, fixedTimeOffset);
        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) => Play(stateHashName, layer, fixedTimeOffset);

        // States played by hash are remembered by name when that name has been seen (played, or a parameter).
        Dictionary<int, string> m_Names = new Dictionary<int, string>();
        string NameOf(int hash)
        {
            foreach (var l in m_Layers.Values) if (l.state != null && StringToHash(l.state) == hash) return l.state;
            return m_Names.TryGetValue(hash, out var n) ? n : hash.ToString();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!m_Layers.TryGetValue(Math.Max(0, layerIndex), out var l) || string.IsNullOrEmpty(l.state)) return default;
            return new AnimatorStateInfo(GetLayerName(layerIndex), l.state, l.time, speed);
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;
        public bool HasState(int layerIndex, int stateID) => m_Layers.TryGetValue(layerIndex, out var l) && l.state != null && StringToHash(l.state) == stateID;

        public void Rebind()
        {
            m_Values.Clear();
            foreach (var l in m_Layers.Values) { l.state = null; l.time = 0f; }
        }
        public void WriteDefaultValues() { }
        public void StopPlayback() { }
        public void StartPlayback() { }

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

    public class Avatar : Object
    {
        public bool isValid => true;
        public bool isHuman => false;
    }
}
