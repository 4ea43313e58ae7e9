// Stand-in for UnityEngine.Object (no engine here): identity, destroyed-equals-null, Instantiate/Destroy/Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal int m_InstanceID;
        internal bool m_Destroyed;
        string m_Name = "";

        static readonly Dictionary<int, WeakReference<Object>> s_ById = new Dictionary<int, WeakReference<Object>>();

        public Object()
        {
            // IDs here count up from 1 in creation order for every kind of object, while Unity
            // gives objects created at run time negative IDs.
            m_InstanceID = ++s_nextId;
            lock (s_ById) s_ById[m_InstanceID] = new WeakReference<Object>(this);
        }

        // The live object with that instance id (JsonUtility reads {"instanceID":N} through it), else null.
        internal static Object FindByInstanceID(int id)
        {
            lock (s_ById) return id != 0 && s_ById.TryGetValue(id, out var w) && w.TryGetTarget(out var o) && !o.m_Destroyed ? o : null;
        }

        internal static void ForgetDeadIds()
        {
            lock (s_ById)
            {
                var dead = new List<int>();
                foreach (var kv in s_ById) if (!kv.Value.TryGetTarget(out var o) || o.m_Destroyed) dead.Add(kv.Key);
                foreach (var k in dead) s_ById.Remove(k);
            }
        }

        public string name
        {
            // After Destroy this still returns the stored name, whereas Unity throws a
            // MissingReferenceException when a destroyed object's name is read.
            get => this is Component c ? (c.m_GameObject != null ? c.m_GameObject.name : m_Name) : m_Name;
            set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value ?? ""; }
        }

        public int GetInstanceID() => m_InstanceID;

        public override int GetHashCode() => m_InstanceID;

        public override bool Equals(object other)
        {
            if (other is Object o) return CompareBaseObjects(this, o);
            return other == null && m_Destroyed;
        }

        public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

        static bool CompareBaseObjects(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) => CompareBaseObjects(x, y);
        public static bool operator !=(Object x, Object y) => !CompareBaseObjects(x, y);
        public static implicit operator bool(Object exists) => !CompareBaseObjects(exists, null);

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, default, default, true);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false, default, default, false);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, null, true, position, rotation, true);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Instantiate(original, parent, true, position, rotation, true);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            EngineLoop.QueueDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// allowDestroyingAssets is ignored here, whereas Unity refuses to destroy an asset unless
        /// it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj == null) return;
            EngineLoop.DestroyNow(obj);
        }
        /// <summary>
        /// For a non-root object, Unity only logs a warning that DontDestroyOnLoad works on root
        /// GameObjects, but here the object's root and its whole hierarchy are moved without any
        /// warning.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            Transform root = go.transform.root;
            root.gameObject.m_Scene = SceneManagement.SceneManager.DontDestroyOnLoadRecord;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectOfType(type, false);
        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (Object o in EngineLoop.FindObjects(type, includeInactive)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var list = new List<T>();
            foreach (Object o in EngineLoop.FindObjects(typeof(T), includeInactive)) list.Add((T)o);
            return list.ToArray();
        }
    }

}
