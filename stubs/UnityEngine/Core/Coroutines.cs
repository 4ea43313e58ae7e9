// Stand-in for UnityEngine.Coroutine and the yield instructions (no engine here): stepped by EngineLoop.RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal bool m_Done;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        int m_YieldFrame;
        EngineLoop.Phase m_YieldPhase;
        float m_WaitUntilTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Root = routine; m_Stack.Push(routine); }

        internal void Start() => Advance();

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            m_Stack.Clear();
            m_Owner?.m_Coroutines.Remove(this);
        }

        internal bool Ready(EngineLoop.Phase phase)
        {
            if (m_Done) return false;
            int frame = Time.frameCount;
            switch (m_Wait)
            {
                case WaitForEndOfFrame _:
                    return phase == EngineLoop.Phase.EndOfFrame && (frame > m_YieldFrame || m_YieldPhase != EngineLoop.Phase.EndOfFrame);
                case WaitForFixedUpdate _:
                    return phase == EngineLoop.Phase.Fixed && frame > m_YieldFrame;
                case Coroutine c:
                    return phase == EngineLoop.Phase.Update && c.m_Done;
                case AsyncOperation op:
                    return phase == EngineLoop.Phase.Update && op.isDone;
                case WaitForSeconds _:
                    return phase == EngineLoop.Phase.Update && frame > m_YieldFrame && Time.time >= m_WaitUntilTime - 1e-5f;
                default:
                    return phase == EngineLoop.Phase.Update && frame > m_YieldFrame;
            }
        }

        // Runs the routine up to its next wait (nested IEnumerators, CustomYieldInstruction included, run in place).
        internal void Advance()
        {
            while (!m_Done)
            {
                var top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, m_Owner); Stop(); return; }
                if (m_Done) return;
                if (!moved)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { Stop(); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator inner) { m_Stack.Push(inner); continue; }
                if (y is Coroutine c && c.m_Done) continue;
                if (y is AsyncOperation op && op.isDone) continue;
                m_Wait = y;
                // Yielded between frames: the coming frame counts as the next one.
                m_YieldFrame = EngineLoop.s_Phase == EngineLoop.Phase.Idle ? Time.frameCount - 1 : Time.frameCount;
                m_YieldPhase = EngineLoop.s_Phase;
                if (y is WaitForSeconds w) m_WaitUntilTime = Time.time + w.m_Seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone => m_IsDone;
        public float progress => m_Progress;
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>
        /// Sets progress to 1 and done without reading allowSceneActivation, whereas in Unity a
        /// scene load with allowSceneActivation false stays at progress 0.9 and not done until it
        /// is set true.
        /// </summary>
        internal void Complete()
        {
            if (m_IsDone) return;
            m_Progress = 1f;
            m_IsDone = true;
            var c = m_Completed;
            m_Completed = null;
            try { c?.Invoke(this); } catch (Exception e) { Debug.LogException(e); }
        }
    }
}
