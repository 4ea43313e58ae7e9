// Stand-in for Unity's player loop (no engine here; stand-in-only API): the host calls RunFrame() to run one frame of every live script.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Invocation { public string method; public float due; public float repeat; }
        struct PendingDestroy { public Object obj; public float due; }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour> s_InvokeOwners = new List<MonoBehaviour>();
        static readonly List<PendingDestroy> s_DestroyQueue = new List<PendingDestroy>();
        internal static int s_AssetBuildDepth;

        // Seconds one frame lasts (unscaled); Time.deltaTime = FrameDeltaTime * Time.timeScale.
        public static float FrameDeltaTime { get; set; } = 1f / 60f;
        // Set by Application.Quit(); the host stops running frames and calls Quit().
        public static bool QuitRequested { get; internal set; }
        // True while RunFrame runs.
        public static bool InFrame { get; private set; }
        // Raised once a frame after Update and the coroutines (DOTween's stand-in advances its tweens here).
        public static event Action Updated;
        // Raised at the start of Reset() (other stand-ins drop their state here).
        public static event Action Resetting;

        // Which part of the frame is running (coroutines waiting for end of frame / fixed update read it).
        internal enum Phase { Idle, Fixed, Update, EndOfFrame }
        internal static Phase s_Phase;

        public static void RunFrames(int count) { for (int i = 0; i < count && !QuitRequested; i++) RunFrame(); }

        public static void RunFrame()
        {
            if (InFrame) throw new InvalidOperationException("RunFrame called from inside a frame");
            InFrame = true;
            s_Phase = Phase.Update;
            try
            {
                Input.BeginFrame();
                SceneManager.Tick();
                RunStarts();
                s_Phase = Phase.Fixed;
                // FixedUpdate runs exactly once per frame here, whatever FrameDeltaTime is,
                // whereas Unity runs it zero or more times a frame to keep pace with its fixed
                // timestep; fixed-phase coroutines likewise advance at most once a frame.
                Broadcast(m => m.FixedUpdate);
                StepCoroutines(Phase.Fixed);
                s_Phase = Phase.Update;
                Broadcast(m => m.Update);
                RunInvokes();
                StepCoroutines(Phase.Update);
                try { Updated?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
                Broadcast(m => m.LateUpdate);
                s_Phase = Phase.EndOfFrame;
                StepCoroutines(Phase.EndOfFrame);
                s_Phase = Phase.Idle;
                ProcessDestroyQueue();
                PlayerPrefs.FlushIfDirty();
                Input.EndFrame();
                Time.Advance();
                if (Time.frameCount % 600 == 0) Object.ForgetDeadIds();
            }
            finally { InFrame = false; s_Phase = Phase.Idle; }
        }

        static List<Component> LiveComponents()
        {
            var list = new List<Component>();
            foreach (var go in s_Objects.ToArray())
                if (go.IsLive)
                    foreach (var c in go.m_Components) if (c.m_EnabledState) list.Add(c);
            return list;
        }

        static void RunStarts()
        {
            foreach (var c in LiveComponents())
            {
                if (c.m_Started || c.m_Destroyed || !c.m_EnabledState) continue;
                c.m_Started = true;
                var r = LifeCycle.Call(c, LifeCycle.Get(c.GetType()).Start);
                if (r is IEnumerator e && c is MonoBehaviour mb && !mb.m_Destroyed) mb.StartCoroutine(e);
            }
        }

        static void Broadcast(Func<LifeCycle.Messages, System.Reflection.MethodInfo> pick)
        {
            foreach (var c in LiveComponents())
            {
                if (!c.m_Started || c.m_Destroyed || !c.m_EnabledState) continue;
                var m = pick(LifeCycle.Get(c.GetType()));
                if (m != null) LifeCycle.Call(c, m);
            }
        }

        static void StepCoroutines(Phase phase)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                var owner = co.m_Owner;
                if (owner == null || owner.m_GameObject == null || !owner.m_GameObject.IsLive) { co.Stop(); continue; }
                if (co.Ready(phase)) co.Advance();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void RunInvokes()
        {
            foreach (var mb in s_InvokeOwners.ToArray())
            {
                if (mb.m_Destroyed || mb.m_Invokes.Count == 0) { s_InvokeOwners.Remove(mb); continue; }
                if (!mb.m_GameObject.IsLive) continue;
                foreach (var inv in mb.m_Invokes.ToArray())
                {
                    if (Time.time < inv.due || !mb.m_Invokes.Contains(inv)) continue;
                    if (inv.repeat > 0) inv.due += inv.repeat; else mb.m_Invokes.Remove(inv);
                    var m = LifeCycle.FindMethod(mb.GetType(), inv.method, 0);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.", mb);
                    else LifeCycle.Call(mb, m);
                }
            }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add(new PendingDestroy { obj = obj, due = Time.time + Math.Max(0f, t) });
        }

        static void ProcessDestroyQueue()
        {
            if (s_DestroyQueue.Count == 0) return;
            var now = s_DestroyQueue.FindAll(d => d.due <= Time.time + 1e-6f);
            s_DestroyQueue.RemoveAll(d => d.due <= Time.time + 1e-6f);
            foreach (var d in now) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            switch (obj)
            {
                case GameObject go: LifeCycle.DestroyGameObject(go); break;
                case Component c: LifeCycle.DestroyComponent(c); break;
                case ScriptableObject so: so.DestroySelf(); break;
                default: obj.m_Destroyed = true; break;
            }
        }

        // Live objects of a type (components, GameObjects, ScriptableObjects), in creation order.
        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || go.IsAsset || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.m_Components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
            }
            if (type.IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(type) || type.IsInterface)
                foreach (var so in s_ScriptableObjects.ToArray()) if (!so.m_Destroyed && type.IsInstanceOfType(so)) yield return so;
        }

        // ---- application events ----
        static void SendAll(Func<LifeCycle.Messages, System.Reflection.MethodInfo> pick, object[] args)
        {
            foreach (var go in s_Objects.ToArray())
            {
                if (!go.IsLive) continue;
                foreach (var c in go.m_Components.ToArray())
                {
                    if (!c.m_Awoken || c.m_Destroyed) continue;
                    var m = pick(LifeCycle.Get(c.GetType()));
                    if (m != null) LifeCycle.Call(c, m, args);
                }
            }
        }

        public static void ApplicationPause(bool paused) => SendAll(m => m.OnApplicationPause, new object[] { paused });
        public static void ApplicationFocus(bool focused) => SendAll(m => m.OnApplicationFocus, new object[] { focused });

        // The application quits: OnApplicationQuit on live scripts, PlayerPrefs saved. Objects stay (Reset() destroys them).
        public static void Quit()
        {
            SendAll(m => m.OnApplicationQuit, null);
            PlayerPrefs.Save();
        }

        // Back to a fresh start: every object destroyed (OnDisable/OnDestroy run), scenes, time, random, input, queues, caches cleared.
        // Registered scenes, Application/Screen settings and the Updated/Resetting subscribers stay.
        public static void Reset()
        {
            try { Resetting?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            LifeCycle.ClearPending();
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) LifeCycle.DestroyGameObject(go);
            foreach (var so in s_ScriptableObjects.ToArray()) so.DestroySelf();
            foreach (var go in s_Objects) go.m_Destroyed = true;
            s_Objects.Clear();
            s_ScriptableObjects.Clear();
            s_Coroutines.Clear();
            s_InvokeOwners.Clear();
            s_DestroyQueue.Clear();
            s_AssetBuildDepth = 0;
            QuitRequested = false;
            PlayerPrefs.Unload();
            Resources.ClearCache();
            SceneManager.ResetAll();
            Time.ResetAll();
            Random.InitState(0);
            Input.ResetAll();
            Application.ResetAll();
            AndroidJavaObject.ResetAll();
            Object.ForgetDeadIds();
            Debug.Messages.Clear();
        }

    }
}
