// Stand-in for UnityEngine.Resources (no engine here): assets are JSON files under Resources.Root (stand-in API), loaded once and cached.
// Format, one file per asset at <Root>/<path>.json:
//   ScriptableObject (or other Unity object): {"type": "Namespace.TypeName", "fields": { ...serialized fields, JsonUtility rules... }}
//   Prefab: {"prefab": {"name": "X", "active": true, "tag": "T", "layer": 0,
//            "components": [ {"type": "Namespace.TypeName", "fields": {...}} ], "children": [ {same shape} ] }}
//     (the Transform always exists; a "Transform"/"RectTransform" entry sets its values or replaces it).
//   Inside "fields" a Unity-object reference (alone or in an array/list) is {"asset": "other/path"} (another asset; for a
//   component-typed field the prefab's component) or {"ref": "Child/GrandChild"[, "component": "TypeName"]} (an object
//   inside this prefab, path from its root, "" = the root; the field's type picks GameObject/Transform/component).
//   Any other file (.txt, .json, .bytes, ...) loads as a TextAsset. Fields the data leaves unset get SerializedFields defaults.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{

    public static class Resources
    {
        static string s_Root;
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly string[] s_TextExtensions = { ".json", ".txt", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".fnt" };

        // Stand-in API: the folder asset files are read from. Default <AppContext.BaseDirectory>/Resources.
        public static string Root
        {
            get => s_Root ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            set { s_Root = value; ClearCache(); }
        }

        internal static void ClearCache() { lock (s_Cache) s_Cache.Clear(); }

        static string Normalize(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            path = Normalize(path);
            string baseFile = Path.Combine(Root, path);
            if (type == typeof(TextAsset)) return LoadText(path, baseFile);
            string json = baseFile + ".json";
            Object asset = null;
            if (File.Exists(json)) asset = LoadJsonAsset(path, json);
            // A .json file with neither a "prefab" nor a "type" key builds nothing, so
            // Load("config", typeof(Object)) falls through to the text extensions, tries ".json"
            // first and returns that same file as a TextAsset, while
            // Load<ScriptableObject>("config") returns null.
            if (asset == null && type.IsAssignableFrom(typeof(TextAsset))) asset = LoadText(path, baseFile);
            return Convert(asset, type);
        }

        // ---- loading ----
        static Object Convert(Object asset, Type type)
        {
            if (asset == null) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            var go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type) || go != null && type.IsInterface) return go.GetComponent(type);
            return null;
        }

        static Object LoadText(string path, string baseFile)
        {
            string key = path + "#text";
            lock (s_Cache) if (s_Cache.TryGetValue(key, out var hit) && hit != null) return hit;
            foreach (var ext in s_TextExtensions)
            {
                var f = baseFile + ext;
                if (!File.Exists(f)) continue;
                var ta = new TextAsset(File.ReadAllText(f), File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
                lock (s_Cache) s_Cache[key] = ta;
                return ta;
            }
            return null;
        }

        static Object LoadJsonAsset(string path, string file)
        {
            lock (s_Cache) if (s_Cache.TryGetValue(path, out var hit) && hit != null) return hit;
            JObject root;
            try { root = JObject.Parse(File.ReadAllText(file)); }
            catch (Exception e) { Debug.LogError("Resources: " + file + " is not valid JSON: " + e.Message); return null; }
            string name = Path.GetFileName(path);
            if (root["prefab"] is JObject prefab) return BuildPrefab(path, name, prefab);
            if (root["type"] != null) return BuildObject(path, name, (string)root["type"], root["fields"] as JObject);
            return null;
        }

        static Object BuildObject(string path, string name, string typeName, JObject fields)
        {
            var type = TypeFinder.Find(typeName, typeof(Object));
            if (type == null) { Debug.LogError("Resources: type '" + typeName + "' of asset '" + path + "' not found"); return null; }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var so = ScriptableObject.CreateRaw(type);
                if (so == null) return null;
                so.name = name;
                // The asset is cached before its fields are filled, so an {"asset"} reference back
                // to its own path gets this same instance instead of starting a second load.
                lock (s_Cache) s_Cache[path] = so;
                if (fields != null) JsonIO.Populate(so, fields, new RefResolver(null));
                SerializedFields.FillDefaults(so);
                so.Activate();
                return so;
            }
            if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)) { Debug.LogError("Resources: '" + path + "': use the \"prefab\" form for " + type.Name); return null; }
            Object o;
            try { o = (Object)Activator.CreateInstance(type, true); }
            catch (Exception e) { Debug.LogError("Resources: cannot create " + type.Name + ": " + e.Message); return null; }
            o.name = name;
            lock (s_Cache) s_Cache[path] = o;
            if (fields != null) JsonIO.Populate(o, fields, new RefResolver(null));
            return o;
        }

        static GameObject BuildPrefab(string path, string name, JObject node)
        {
            EngineLoop.s_AssetBuildDepth++;
            try
            {
                var pending = new List<(Component, JObject)>();
                var root = BuildNode(node, name, pending);
                lock (s_Cache) s_Cache[path] = root;
                var resolver = new RefResolver(root);
                // Fields are filled only after the whole tree is built and cached, so a {"ref"}
                // may name any node, including one declared later, and a reference back to the
                // prefab's own path gets this root.
                foreach (var (c, f) in pending) JsonIO.Populate(c, f, resolver);
                foreach (var c in root.GetComponentsInChildren<Component>(true)) SerializedFields.FillDefaults(c);
                return root;
            }
            finally { EngineLoop.s_AssetBuildDepth--; }
        }

        static GameObject BuildNode(JObject node, string defaultName, List<(Component, JObject)> pending)
        {
            var go = new GameObject((string)node["name"] ?? defaultName);
            go.m_ActiveSelf = node["active"] == null || (bool)node["active"];
            if (node["tag"] != null) go.tag = (string)node["tag"];
            if (node["layer"] != null) go.layer = (int)node["layer"];
            var claimed = new HashSet<Component>();
            if (node["components"] is JArray comps)
                foreach (var ct in comps)
                {
                    if (!(ct is JObject cj)) continue;
                    var tn = (string)cj["type"];
                    var type = TypeFinder.Find(tn, typeof(Component));
                    if (type == null) { Debug.LogError("Resources: component type '" + tn + "' not found (prefab " + go.name + ")"); continue; }
                    Component c = null;
                    if (typeof(Transform).IsAssignableFrom(type))
                        c = type == go.transform.GetType() || !go.transform.GetType().IsAssignableFrom(type) ? go.transform : go.AddComponentInternal(type, false);
                    else
                    {
                        // The claimed set makes two entries of one type take two distinct existing
                        // components before any new one is added.
                        foreach (var existing in go.m_Components) if (existing.GetType() == type && !claimed.Contains(existing)) { c = existing; break; }
                        c = c ?? go.AddComponentInternal(type, false);
                    }
                    if (c == null) continue;
                    claimed.Add(c);
                    if (cj["enabled"] != null && c is Behaviour b) b.m_Enabled = (bool)cj["enabled"];
                    if (cj["fields"] is JObject fj) pending.Add((c, fj));
                }
            if (node["children"] is JArray children)
                foreach (var ch in children)
                    if (ch is JObject chj) BuildNode(chj, "GameObject", pending).transform.SetParent(go.transform, false);
            return go;
        }

        sealed class RefResolver : IObjectRefResolver
        {
            readonly GameObject m_Root;
            public RefResolver(GameObject root) { m_Root = root; }

            public Object Resolve(JObject token, Type fieldType)
            {
                if (token["asset"] != null)
                {
                    var asset = Load((string)token["asset"], typeof(Object));
                    if (asset == null) { Debug.LogWarning("Resources: referenced asset '" + (string)token["asset"] + "' not found"); return null; }
                    return Fit(asset, fieldType, (string)token["component"]);
                }
                if (token["ref"] != null)
                {
                    if (m_Root == null) { Debug.LogWarning("Resources: {\"ref\"} is only valid inside a prefab"); return null; }
                    var p = (string)token["ref"];
                    var t = string.IsNullOrEmpty(p) ? m_Root.transform : m_Root.transform.Find(p);
                    if (t == null) { Debug.LogWarning("Resources: ref '" + p + "' not found in prefab " + m_Root.name); return null; }
                    return Fit(t.gameObject, fieldType, (string)token["component"]);
                }
                if (token["instanceID"] != null) { var o = Object.FindByInstanceID((int)token["instanceID"]); return o != null && fieldType.IsInstanceOfType(o) ? o : null; }
                return null;
            }

            static Object Fit(Object o, Type fieldType, string component)
            {
                var go = o as GameObject ?? (o as Component)?.gameObject;
                if (component != null && go != null)
                {
                    foreach (var c in go.m_Components)
                        if (c.GetType().Name == component || c.GetType().FullName == component) return fieldType.IsInstanceOfType(c) ? c : null;
                    return null;
                }
                if (fieldType.IsInstanceOfType(o)) return o;
                if (go != null)
                {
                    if (fieldType == typeof(GameObject)) return go;
                    if (typeof(Component).IsAssignableFrom(fieldType) || fieldType.IsInterface) return go.GetComponent(fieldType);
                }
                return null;
            }
        }
    }
}
