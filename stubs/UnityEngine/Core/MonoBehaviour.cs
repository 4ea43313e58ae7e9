// Stand-in for UnityEngine.MonoBehaviour (no engine here): scripts whose messages the frame loop (EngineLoop) calls; coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<EngineLoop.Invocation> m_Invokes = new List<EngineLoop.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!", this);
                return null;
            }
            var c = new Coroutine(this, routine);
            m_Coroutines.Add(c);
            EngineLoop.s_Coroutines.Add(c);
            c.Start();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in m_Coroutines.ToArray()) c.Stop();
        }

        public void CancelInvoke() => m_Invokes.Clear();

    }
}
