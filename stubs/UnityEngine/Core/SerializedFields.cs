// Stand-in for the state Unity leaves serialized fields in (no engine here): nulls become "", empty arrays/lists, created [Serializable] objects and blank placeholder Unity objects
// (but a reference the data sets to null, as an asset's unassigned "None" slot, stays null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class SerializedFields
    {
        // Recursion guard: placeholders are only filled while fewer than MaxPlaceholderDepth placeholders deep
        // (deeper ones get "", empty collections and created [Serializable] objects, but their Unity-object fields stay null),
        // and a placeholder of a type already being filled up the chain is not made (the field stays null).
        public const int MaxPlaceholderDepth = 3;
        const int MaxDataDepth = 10; // Unity's serialization depth limit
        // The Unity-object fields the data set to null, per object.
        internal static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, HashSet<string>> DataNulls = new();

        // Fills the null serialized fields of a component, ScriptableObject or [Serializable] object (not the engine stand-in's own types' fields).
        public static void FillDefaults(object target) => Fill(target, true, 0, 0, new HashSet<Type>());

        // Data only: "", empty collections, created [Serializable] objects; Unity-object fields untouched.
        internal static void FillData(object target) => Fill(target, false, 0, 0, new HashSet<Type>());

        static void Fill(object target, bool placeholders, int placeholderDepth, int dataDepth, HashSet<Type> inProgress)
        {
            if (target == null || dataDepth > MaxDataDepth) return;
            var type = target.GetType();
            if (SerializationRules.IsEngineType(type) && !(target is Object)) return;
            bool added = inProgress.Add(type);
            try
            {
                foreach (var f in SerializationRules.FieldsOf(type, false))
                {
                    if (SerializationRules.IsEngineType(f.DeclaringType)) continue;
                    var ft = f.FieldType;
                    var value = f.GetValue(target);
                    if (value == null && !(DataNulls.TryGetValue(target, out var nulls) && nulls.Contains(f.Name)))
                    {
                        value = Create(ft, f.Name, target, placeholders, placeholderDepth, dataDepth, inProgress);
                        if (value != null) f.SetValue(target, value);
                    }
                    else if (IsDataObject(ft))
                    {
                        Fill(value, placeholders, placeholderDepth, dataDepth + 1, inProgress);
                        if (ft.IsValueType) f.SetValue(target, value);
                    }
                    else if (value is IList list && IsDataObject(SerializationRules.ElementType(ft)))
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            var e = list[i];
                            if (e == null) continue;
                            Fill(e, placeholders, placeholderDepth, dataDepth + 1, inProgress);
                            if (e.GetType().IsValueType) list[i] = e;
                        }
                    }
                }
            }
            finally { if (added) inProgress.Remove(type); }
        }

        // A [Serializable] user class or struct (not a Unity object, not the engine's own value types).
        static bool IsDataObject(Type t) =>
            t != null && !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) &&
            SerializationRules.ElementType(t) == null && !SerializationRules.IsEngineType(t) && SerializationRules.IsSerializableType(t);

        static object Create(Type ft, string fieldName, object owner, bool placeholders, int placeholderDepth, int dataDepth, HashSet<Type> inProgress)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (SerializationRules.IsList(ft)) return Activator.CreateInstance(ft);
            if (typeof(Object).IsAssignableFrom(ft))
                return placeholders && placeholderDepth < MaxPlaceholderDepth ? Placeholder(ft, fieldName, owner, placeholderDepth + 1, inProgress) : null;
            if (SerializationRules.IsEngineType(ft))
                return ft.IsValueType || ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null ? null : Activator.CreateInstance(ft, true);
            if (!IsDataObject(ft) || ft.IsValueType || dataDepth >= MaxDataDepth || inProgress.Contains(ft)) return null;
            object o;
            try { o = Activator.CreateInstance(ft, true); }
            catch (Exception) { return null; }
            Fill(o, placeholders, placeholderDepth, dataDepth + 1, inProgress);
            return o;
        }

        // A blank Unity object for a field: a GameObject (parented under the owner when it is a component; an off-scene
        // template when the owner is an asset or a ScriptableObject, or the field's name says prefab) carrying the
        // component type, or a blank asset (ScriptableObject.CreateInstance, else a parameterless constructor).
        static Object Placeholder(Type t, string fieldName, object owner, int depth, HashSet<Type> inProgress)
        {
            if (t.IsAbstract || t.IsInterface || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject)) return null;
            if (inProgress.Contains(t)) return null;
            string name = PrettyName(fieldName);
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                // A field named like a prefab ("_guestPrefab", "prefabs") gets an off-scene template, as a prefab asset would be;
                // other fields of a component get a live child of the owner, as a scene reference would be.
                var ownerGo = fieldName.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 ? null : (owner as Component)?.m_GameObject;
                bool asAsset = ownerGo == null || ownerGo.IsAsset;
                if (asAsset) EngineLoop.s_AssetBuildDepth++;
                LifeCycle.BeginSuppress();
                try
                {
                    var go = new GameObject(name);
                    if (ownerGo != null) go.transform.SetParent(ownerGo.transform, false);
                    if (t == typeof(GameObject)) return go;
                    Component c = typeof(Transform).IsAssignableFrom(t)
                        ? (t == go.transform.GetType() ? go.transform : go.AddComponentInternal(t, false))
                        : go.AddComponentInternal(t, false);
                    if (c == null) return null;
                    foreach (var comp in go.m_Components.ToArray()) Fill(comp, true, depth, 0, inProgress);
                    return c;
                }
                finally
                {
                    if (asAsset) EngineLoop.s_AssetBuildDepth--;
                    LifeCycle.EndSuppress();
                }
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                var so = ScriptableObject.CreateRaw(t);
                if (so == null) return null;
                so.name = name;
                Fill(so, true, depth, 0, inProgress);
                so.Activate();
                return so;
            }
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            try
            {
                var o = (Object)Activator.CreateInstance(t, true);
                o.name = name;
                return o;
            }
            catch (Exception) { return null; }
        }

        static string PrettyName(string fieldName)
        {
            if (fieldName.StartsWith("<")) { int i = fieldName.IndexOf('>'); if (i > 1) fieldName = fieldName.Substring(1, i - 1); }
            return fieldName.TrimStart('_');
        }
    }
}
