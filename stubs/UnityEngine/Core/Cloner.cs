// Stand-in for the engine's cloning behind Object.Instantiate (no engine here): deep-copies a hierarchy and its serialized fields, re-pointing references inside it at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        sealed class RefEq : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) => ReferenceEquals(a, b);
            public int GetHashCode(Object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        }

        internal static Object Instantiate(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject || original is Component) return InstantiateHierarchy(original, parent, setPose, position, rotation, worldPositionStays);
            var map = new Dictionary<Object, Object>(new RefEq());
            Object clone;
            if (original is ScriptableObject)
            {
                var so = ScriptableObject.CreateRaw(original.GetType());
                CopyFields(original, so, map, false);
                so.name = original.name + "(Clone)";
                so.Activate();
                return so;
            }
            try { clone = (Object)Activator.CreateInstance(original.GetType(), true); }
            catch (MissingMethodException) { clone = (Object)MemberwiseCloneOf(original); clone.m_InstanceID = new Object().m_InstanceID; }
            CopyFields(original, clone, map, true);
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static object MemberwiseCloneOf(object o) => typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);

        static Object InstantiateHierarchy(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation, bool worldPositionStays)
        {
            var srcGo = original as GameObject ?? ((Component)original).m_GameObject;
            var map = new Dictionary<Object, Object>(new RefEq());
            GameObject root;
            LifeCycle.BeginSuppress();
            try
            {
                var pairs = new List<(Component src, Component dst)>();
                root = CloneTree(srcGo, map, pairs);
                foreach (var (src, dst) in pairs) CopyFields(src, dst, map, true);
                root.name = srcGo.name + "(Clone)";
                var rt = root.m_Transform;
                var st = srcGo.m_Transform;
                if (worldPositionStays || parent == null) { rt.localPosition = st.position; rt.localRotation = st.rotation; rt.localScale = st.lossyScale; }
                if (parent != null) rt.SetParent(parent, worldPositionStays);
                if (setPose) { rt.position = position; rt.rotation = rotation; }
            }
            finally { LifeCycle.EndSuppress(); }
            // Awake/OnEnable before Instantiate returns, even inside a scene build.
            int saved = LifeCycle.s_SuppressDepth;
            LifeCycle.s_SuppressDepth = 0;
            try { LifeCycle.RefreshTree(root); }
            finally { LifeCycle.s_SuppressDepth = saved; }
            return map.TryGetValue(original, out var result) ? result : null;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            if (src.m_Transform.GetType() != go.m_Transform.GetType()) go.AddComponentInternal(src.m_Transform.GetType(), false);
            go.m_Transform.CopyLocal(src.m_Transform);
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            pairs.Add((src.m_Transform, go.m_Transform));
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var d = ComponentFactory.Create(c.GetType());
                d.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)d).m_Enabled = b.m_Enabled;
                go.m_Components.Add(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var ch in src.m_Transform.m_Children)
            {
                var cc = CloneTree(ch.m_GameObject, map, pairs);
                cc.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        // Copies the serialized fields of src into dst (same type), deep-copying data and re-pointing Unity objects through map.
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool engineAllFields)
        {
            foreach (var f in SerializationRules.FieldsOf(src.GetType(), engineAllFields))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, engineAllFields, 0));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool engineAllFields, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return o != null && map.TryGetValue(o, out var c) ? c : v;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (depth > 10) return null;
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, engineAllFields, depth + 1), i);
                return r;
            }
            if (SerializationRules.IsList(t))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) r.Add(CopyValue(e, map, engineAllFields, depth + 1));
                return r;
            }
            // A UnityEvent becomes a new empty instance here, so persistent listeners set on the
            // original are not carried over to the clone, whereas Unity's Instantiate copies them.
            if (v is UnityEventBase) return Activator.CreateInstance(t, true);
            if (t.IsValueType && SerializationRules.IsEngineType(t)) return v;
            object copy;
            if (t.IsValueType) copy = Activator.CreateInstance(t);
            else
            {
                try { copy = Activator.CreateInstance(t, true); }
                // A [Serializable] class without a parameterless constructor is made as Unity's serializer makes it (no constructor run).
                catch (MissingMethodException) { if (!t.IsSerializable) return v; copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            }
            foreach (var f in SerializationRules.FieldsOf(t, engineAllFields))
                f.SetValue(copy, CopyValue(f.GetValue(v), map, engineAllFields, depth + 1));
            return copy;
        }
    }
}
