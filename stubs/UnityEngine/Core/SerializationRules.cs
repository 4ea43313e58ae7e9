// Stand-in for Unity's serialization rules (no engine here): which fields are serialized, type look-up by name. Shared by JsonUtility, Instantiate, Resources and the defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class SerializationRules
    {
        internal static readonly Assembly EngineAssembly = typeof(Object).Assembly;
        internal static bool IsEngineType(Type t) => t.Assembly == EngineAssembly;

        // Types whose own fields are engine bookkeeping, never serialized.
        static bool IsBoundary(Type t) =>
            t == null || t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component) ||
            t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(UnityEventBase);

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        internal static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;

        static readonly Dictionary<Type, bool> s_Serializable = new Dictionary<Type, bool>();

        // Can a field of this type be serialized (Unity's rules)?
        internal static bool IsSerializableType(Type t)
        {
            lock (s_Serializable)
            {
                if (s_Serializable.TryGetValue(t, out var r)) return r;
                s_Serializable[t] = false; // guards self-reference while computing
                r = Compute(t);
                s_Serializable[t] = r;
                return r;
            }
        }

        static bool Compute(Type t)
        {
            if (t.IsPointer || t.IsByRef || t == typeof(IntPtr) || t == typeof(UIntPtr)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            var e = ElementType(t);
            if (e != null) return (!t.IsArray || t.GetArrayRank() == 1) && e.IsArray == false && !IsList(e) && IsSerializableType(e);
            if (t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
            if (IsEngineType(t)) return true;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static readonly Dictionary<(Type, bool), FieldInfo[]> s_Fields = new Dictionary<(Type, bool), FieldInfo[]>();

        // Serialized fields of a type, base classes first. Unity's rule: instance, public or [SerializeField],
        // not [NonSerialized], not readonly, of a serializable type. With engineAllFields, fields declared by the
        // engine stand-in's own types count whatever their access (they hold the built-in components' state).
        internal static FieldInfo[] FieldsOf(Type type, bool engineAllFields)
        {
            var key = (type, engineAllFields);
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(key, out var r)) return r;
                var chain = new List<Type>();
                for (var t = type; !IsBoundary(t); t = t.BaseType) chain.Insert(0, t);
                var list = new List<FieldInfo>();
                foreach (var t in chain)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                        bool marked = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || f.IsDefined(typeof(SerializeReference), false);
                        if (!marked && !(engineAllFields && IsEngineType(t))) continue;
                        // A [SerializeReference] field of an interface or abstract type is skipped
                        // here, because IsSerializableType rejects such types, unlike Unity, which
                        // serializes it by reference.
                        if (!IsSerializableType(f.FieldType)) continue;
                        list.Add(f);
                    }
                r = list.ToArray();
                s_Fields[key] = r;
                return r;
            }
        }
    }

    // Finds a type by full name, or by simple name when unique (preferring subclasses of baseType), across loaded assemblies.
    internal static class TypeFinder
    {
        static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

        internal static Type Find(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string key = name + "|" + baseType;
            lock (s_Cache) if (s_Cache.TryGetValue(key, out var hit)) return hit;
            Type found = null;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var a in assemblies)
            {
                var t = a.GetType(name, false);
                if (t != null && (baseType == null || baseType.IsAssignableFrom(t))) { found = t; break; }
            }
            if (found == null)
            {
                var candidates = new List<Type>();
                foreach (var a in assemblies)
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (var t in types)
                        if (t != null && (t.Name == name || t.FullName == name || (t.FullName != null && t.FullName.Replace('+', '.') == name))
                            && (baseType == null || baseType.IsAssignableFrom(t)))
                            candidates.Add(t);
                }
                if (candidates.Count > 1) Debug.LogWarning("Type name '" + name + "' is ambiguous; using " + candidates[0].FullName);
                if (candidates.Count > 0) found = candidates[0];
            }
            if (found == null && LoadAppAssemblies()) return Find(name, baseType);
            if (found != null) lock (s_Cache) s_Cache[key] = found;
            return found;
        }

        static bool s_AppAssembliesLoaded;

        // On a miss, once: loads the application's own assemblies (next to the program) that nothing has touched yet.
        static bool LoadAppAssemblies()
        {
            if (s_AppAssembliesLoaded) return false;
            s_AppAssembliesLoaded = true;
            var loaded = new HashSet<string>();
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) loaded.Add(a.GetName().Name);
            bool any = false;
            foreach (var file in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    var n = AssemblyName.GetAssemblyName(file);
                    if (loaded.Contains(n.Name) || n.Name.StartsWith("System") || n.Name.StartsWith("Microsoft") || n.Name.StartsWith("xunit")) continue;
                    Assembly.Load(n);
                    any = true;
                }
                catch (Exception) { }
            }
            return any;
        }
    }
}
