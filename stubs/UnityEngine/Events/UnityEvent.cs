// Stand-in for UnityEngine.Events (no engine here): UnityEvent with runtime listeners invoked in order; UnityAction delegates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_Listeners = new List<Delegate>();

        public void RemoveAllListeners() => m_Listeners.Clear();

        protected void Add(Delegate d) { if (d != null) m_Listeners.Add(d); }
        /// <summary>
        /// Only the last equal delegate is removed, unlike Unity, which drops every runtime
        /// listener with the same target and method.
        /// </summary>
        protected void Remove(Delegate d) { int i = m_Listeners.LastIndexOf(d); if (i >= 0) m_Listeners.RemoveAt(i); }
        protected Delegate[] Snapshot() => m_Listeners.ToArray();
        public override string ToString() => base.ToString() + " " + GetType().FullName;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (UnityAction a in Snapshot()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Snapshot()) a(arg0); }
    }

}
