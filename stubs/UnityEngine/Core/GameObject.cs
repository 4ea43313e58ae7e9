// Stand-in for UnityEngine.GameObject (no engine here): a named node holding a Transform and components, active or not, in a scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal SceneRecord m_Scene;   // meaningful on roots
        internal bool m_Asset;           // an off-scene template (prefab asset); meaningful on roots
        string m_Tag = "Untagged";
        int m_Layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, (Type[])null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Asset = EngineLoop.s_AssetBuildDepth > 0;
            m_Scene = m_Asset ? null : SceneManager.TargetRecordForNewObjects;
            Type tt = typeof(Transform);
            if (components != null)
                foreach (var t in components) if (t != null && typeof(Transform).IsAssignableFrom(t)) tt = t;
            m_Transform = (Transform)ComponentFactory.Create(tt);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.s_Objects.Add(this);
            LifeCycle.ComponentAdded(m_Transform);
            if (components != null)
                foreach (var t in components) if (t != null && !typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
        /// <summary>
        /// Any int is stored as the layer, whereas Unity rejects a layer outside 0 to 31 and logs
        /// an error.
        /// </summary>
        public int layer { get => m_Layer; set => m_Layer = value; }
        /// <summary>
        /// Any string is taken as a tag, and null becomes "Untagged", whereas Unity throws for a
        /// tag that is not defined in the project's tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        public Scene scene { get { var r = RootGameObject.m_Scene; return r == null ? default : r.Handle; } }
        public bool CompareTag(string tag) => m_Tag == tag;

        internal GameObject RootGameObject { get { var t = m_Transform; while (t.m_Parent != null) t = t.m_Parent; return t.m_GameObject; } }
        internal bool IsAsset => RootGameObject.m_Asset;
        // Active in a scene (not a template): the frame loop calls its scripts.
        internal bool IsLive => !m_Destroyed && activeInHierarchy && !IsAsset;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            LifeCycle.RefreshTree(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => AddComponentInternal(componentType, true);

        internal Component AddComponentInternal(Type type, bool fillDefaults)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == m_Transform.GetType() || !m_Transform.GetType().IsAssignableFrom(type)) return null;
                return ReplaceTransform(type);
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(type) != null)
            {
                Debug.LogWarning("Can't add component '" + type.Name + "' to " + name + " because such a component is already added to the game object!");
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null && !req.IsAbstract) AddComponentInternal(req, fillDefaults);
            var c = ComponentFactory.Create(type);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (fillDefaults) SerializedFields.FillDefaults(c);
            LifeCycle.ComponentAdded(c);
            return c;
        }

        Transform ReplaceTransform(Type type)
        {
            var old = m_Transform;
            var t = (Transform)ComponentFactory.Create(type);
            t.m_GameObject = this;
            t.CopyFrom(old);
            m_Components[0] = t;
            m_Transform = t;
            old.m_Destroyed = true;
            LifeCycle.ComponentAdded(t);
            return t;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); foreach (var c in m_Components) if (c is T t) results.Add(t); }

        void Collect(Type type, bool includeInactive, List<Component> into, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) { into.Add(c); if (firstOnly) return; }
            foreach (var ch in m_Transform.m_Children.ToArray())
            {
                ch.m_GameObject.Collect(type, includeInactive, into, firstOnly);
                if (firstOnly && into.Count > 0) return;
            }
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var l = new List<Component>(1);
            Collect(type, includeInactive, l, true);
            return l.Count > 0 ? l[0] : null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); GetComponentsInChildren(includeInactive, l); return l.ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            var l = new List<Component>();
            Collect(typeof(T), includeInactive, l, false);
            foreach (var c in l) results.Add((T)(object)c);
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                var c = t.m_GameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                var m = LifeCycle.FindMethod(c.GetType(), methodName, -1);
                if (m == null) continue;
                received = true;
                var ps = m.GetParameters();
                LifeCycle.Call(c, m, ps.Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string p = name.TrimStart('/');
                int i = p.IndexOf('/');
                string rootName = i < 0 ? p : p.Substring(0, i);
                foreach (var go in EngineLoop.s_Objects.ToArray())
                {
                    if (go.m_Transform.m_Parent != null || go.name != rootName || !go.IsLive) continue;
                    var t = i < 0 ? go.m_Transform : go.m_Transform.Find(p.Substring(i + 1));
                    if (t != null && t.m_GameObject.IsLive) return t.m_GameObject;
                }
                return null;
            }
            foreach (var go in EngineLoop.s_Objects.ToArray())
                if (go.name == name && go.IsLive) return go;
            return null;
        }
    }

    static class ComponentFactory
    {
        internal static Component Create(Type type) => (Component)Activator.CreateInstance(type, true);
    }
}
