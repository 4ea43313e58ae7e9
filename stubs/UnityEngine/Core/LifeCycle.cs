// Stand-in for the engine's script messaging (no engine here): finds Awake/Start/Update/... by reflection and calls them as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class LifeCycle
    {
        internal sealed class Messages
        {
            public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy, OnApplicationPause, OnApplicationFocus, OnApplicationQuit;
        }

        static readonly Dictionary<Type, Messages> s_Messages = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The most-derived instance method of that name (any access); paramCount -1 = any.
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue(key, out var found)) return found;
                MethodInfo result = null;
                for (var t = type; t != null && t != typeof(Object) && result == null; t = t.BaseType)
                    foreach (var m in t.GetMethods(Flags))
                        if (m.Name == name && !m.IsGenericMethodDefinition && (paramCount < 0 || m.GetParameters().Length == paramCount)) { result = m; break; }
                s_Methods[key] = result;
                return result;
            }
        }

        internal static Messages Get(Type type)
        {
            lock (s_Messages)
            {
                if (s_Messages.TryGetValue(type, out var m)) return m;
                m = new Messages
                {
                    Awake = FindMethod(type, "Awake", 0),
                    Start = FindMethod(type, "Start", 0),
                    Update = FindMethod(type, "Update", 0),
                    LateUpdate = FindMethod(type, "LateUpdate", 0),
                    FixedUpdate = FindMethod(type, "FixedUpdate", 0),
                    OnEnable = FindMethod(type, "OnEnable", 0),
                    OnDisable = FindMethod(type, "OnDisable", 0),
                    OnDestroy = FindMethod(type, "OnDestroy", 0),
                    OnApplicationPause = FindMethod(type, "OnApplicationPause", 1),
                    OnApplicationFocus = FindMethod(type, "OnApplicationFocus", 1),
                    OnApplicationQuit = FindMethod(type, "OnApplicationQuit", 0),
                };
                s_Messages[type] = m;
                return m;
            }
        }

        // Calls a message; an exception is logged (Debug.LogException) and the loop goes on, as in Unity.
        internal static object Call(Object target, MethodInfo m, object[] args = null)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
            catch (Exception e) { Debug.LogException(e, target); }
            return null;
        }

        // ---- activation: Awake / OnEnable / OnDisable ----
        // While s_SuppressDepth > 0 (a scene being built, a hierarchy being cloned) nothing is awoken; the touched
        // GameObjects are remembered and refreshed when the depth returns to 0 (Unity awakes a scene after loading it).
        internal static int s_SuppressDepth;
        static readonly List<GameObject> s_Pending = new List<GameObject>();

        internal static void BeginSuppress() => s_SuppressDepth++;
        internal static void EndSuppress()
        {
            if (--s_SuppressDepth > 0) return;
            s_SuppressDepth = 0;
            while (s_Pending.Count > 0)
            {
                var l = s_Pending.ToArray();
                s_Pending.Clear();
                foreach (var go in l) if (!go.m_Destroyed) RefreshTree(go);
            }
        }
        internal static void ClearPending() { s_Pending.Clear(); s_SuppressDepth = 0; }

        static void Pend(GameObject go) { if (!s_Pending.Contains(go)) s_Pending.Add(go); }

        internal static void ComponentAdded(Component c) => RefreshComponent(c);

        internal static void RefreshComponent(Component c)
        {
            var go = c.m_GameObject;
            if (c.m_Destroyed || go == null || go.m_Destroyed) return;
            if (s_SuppressDepth > 0) { Pend(go); return; }
            if (!c.m_Awoken && go.IsLive)
            {
                c.m_Awoken = true;
                Call(c, Get(c.GetType()).Awake);
                if (c.m_Destroyed) return;
            }
            bool live = go.IsLive;
            bool want = live && c.m_Awoken && c.EnabledFlag;
            if (want && !c.m_EnabledState)
            {
                c.m_EnabledState = true;
                Call(c, Get(c.GetType()).OnEnable);
            }
            else if (!want && c.m_EnabledState)
            {
                c.m_EnabledState = false;
                if (!live && c is MonoBehaviour mb) mb.StopAllCoroutines();
                Call(c, Get(c.GetType()).OnDisable);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            if (s_SuppressDepth > 0) { Pend(go); return; }
            foreach (var c in go.m_Components.ToArray()) RefreshComponent(c);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) RefreshTree(ch.m_GameObject);
        }

        // ---- destruction ----
        internal static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            if (c.m_EnabledState) { c.m_EnabledState = false; Call(c, Get(c.GetType()).OnDisable); }
            if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
            if (c.m_Awoken) { c.m_Awoken = false; Call(c, Get(c.GetType()).OnDestroy); }
            c.m_GameObject?.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
                    if (c.m_EnabledState) { c.m_EnabledState = false; Call(c, Get(c.GetType()).OnDisable); }
                }
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c.m_Awoken) { c.m_Awoken = false; Call(c, Get(c.GetType()).OnDestroy); }
            var p = go.m_Transform.m_Parent;
            if (p != null) { p.m_Children.Remove(go.m_Transform); go.m_Transform.m_Parent = null; }
            foreach (var g in all)
            {
                foreach (var c in g.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); } }
                g.m_Destroyed = true;
            }
            EngineLoop.s_Objects.RemoveAll(g => g.m_Destroyed);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) Collect(ch.m_GameObject, into);
        }
    }
}
