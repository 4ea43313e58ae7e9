// Stand-in for UnityEngine.ScriptableObject (no engine here): data objects created with defaults filled, Awake/OnEnable called.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal bool m_Awoken, m_Enabled;

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = CreateRaw(type);
            if (so == null) return null;
            SerializedFields.FillDefaults(so);
            so.Activate();
            return so;
        }

        // An instance with no defaults filled and no messages sent yet (the asset loader fills it first).
        internal static ScriptableObject CreateRaw(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + type + " couldn't be created because it is not a ScriptableObject or is abstract.");
                return null;
            }
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineLoop.s_ScriptableObjects.Add(so);
            return so;
        }

        internal void Activate()
        {
            var m = LifeCycle.Get(GetType());
            if (!m_Awoken) { m_Awoken = true; LifeCycle.Call(this, m.Awake); }
            if (!m_Enabled && !m_Destroyed) { m_Enabled = true; LifeCycle.Call(this, m.OnEnable); }
        }

        internal void DestroySelf()
        {
            if (m_Destroyed) return;
            var m = LifeCycle.Get(GetType());
            if (m_Enabled) { m_Enabled = false; LifeCycle.Call(this, m.OnDisable); }
            if (m_Awoken) LifeCycle.Call(this, m.OnDestroy);
            m_Destroyed = true;
            EngineLoop.s_ScriptableObjects.Remove(this);
        }

    }
}
