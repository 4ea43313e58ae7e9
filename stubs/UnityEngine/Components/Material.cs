// Stand-in for UnityEngine.Shader and Material (no engine here): a material only holds its property values
// (by Shader.PropertyToID) and keywords; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<int, object> s_Globals = new Dictionary<int, object>();

        public static int PropertyToID(string name)
        {
            name ??= "";
            if (!s_Ids.TryGetValue(name, out var id)) { id = s_Ids.Count + 1; s_Ids[name] = id; }
            return id;
        }

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!s_Shaders.TryGetValue(name, out var s)) { s = new Shader { name = name }; s_Shaders[name] = s; }
            return s;
        }

        public int renderQueue { get; set; } = 2000;
        public bool isSupported => true;

        public static void SetGlobalFloat(string name, float value) => s_Globals[PropertyToID(name)] = value;
        public static void SetGlobalFloat(int nameID, float value) => s_Globals[nameID] = value;
        public static float GetGlobalFloat(string name) => s_Globals.TryGetValue(PropertyToID(name), out var v) && v is float f ? f : 0f;
        public static void SetGlobalColor(string name, Color value) => s_Globals[PropertyToID(name)] = value;
        public static void SetGlobalVector(string name, Vector4 value) => s_Globals[PropertyToID(name)] = value;
        public static void SetGlobalTexture(string name, Texture value) => s_Globals[PropertyToID(name)] = value;
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        readonly Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();
        readonly Dictionary<int, Vector4> m_Vectors = new Dictionary<int, Vector4>();
        readonly Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();
        readonly Dictionary<int, Vector2> m_Offsets = new Dictionary<int, Vector2>();
        readonly Dictionary<int, Vector2> m_Scales = new Dictionary<int, Vector2>();
        readonly HashSet<string> m_Keywords = new HashSet<string>();
        int m_RenderQueue = -1;

        static readonly int s_Color = Shader.PropertyToID("_Color");
        static readonly int s_MainTex = Shader.PropertyToID("_MainTex");

        Material() : this((Shader)null) { }
        public Material(Shader shader) { this.shader = shader ?? Shader.Find("Standard"); }
        public Material(Material source)
        {
            if (source == null) { shader = Shader.Find("Standard"); return; }
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }
        public int renderQueue { get => m_RenderQueue >= 0 ? m_RenderQueue : (shader != null ? shader.renderQueue : 2000); set => m_RenderQueue = value; }
        public string[] shaderKeywords { get => new List<string>(m_Keywords).ToArray(); set { m_Keywords.Clear(); if (value != null) m_Keywords.UnionWith(value); } }
        public int passCount => 1;

        public Color color { get => GetColor(s_Color); set => SetColor(s_Color, value); }
        public Texture mainTexture { get => GetTexture(s_MainTex); set => SetTexture(s_MainTex, value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset(s_MainTex); set => SetTextureOffset(s_MainTex, value); }
        public Vector2 mainTextureScale { get => GetTextureScale(s_MainTex); set => SetTextureScale(s_MainTex, value); }

        public bool HasProperty(string name) => HasProperty(Shader.PropertyToID(name));
        public bool HasProperty(int nameID) => m_Floats.ContainsKey(nameID) || m_Ints.ContainsKey(nameID) || m_Colors.ContainsKey(nameID)
            || m_Vectors.ContainsKey(nameID) || m_Textures.ContainsKey(nameID) || m_Offsets.ContainsKey(nameID) || m_Scales.ContainsKey(nameID)
            || nameID == s_Color || nameID == s_MainTex;

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => m_Floats[nameID] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => m_Floats.TryGetValue(nameID, out var v) ? v : 0f;
        public void SetInt(string name, int value) => SetInt(Shader.PropertyToID(name), value);
        public void SetInt(int nameID, int value) => m_Ints[nameID] = value;
        public int GetInt(string name) => GetInt(Shader.PropertyToID(name));
        public int GetInt(int nameID) => m_Ints.TryGetValue(nameID, out var v) ? v : (int)GetFloat(nameID);
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int nameID, Color value) => m_Colors[nameID] = value;
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int nameID) => m_Colors.TryGetValue(nameID, out var v) ? v : (nameID == s_Color ? Color.white : (Color)GetVector(nameID));
        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public void SetVector(int nameID, Vector4 value) => m_Vectors[nameID] = value;
        public Vector4 GetVector(string name) => GetVector(Shader.PropertyToID(name));
        public Vector4 GetVector(int nameID) => m_Vectors.TryGetValue(nameID, out var v) ? v : (m_Colors.TryGetValue(nameID, out var c) ? (Vector4)c : Vector4.zero);
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int nameID, Texture value) => m_Textures[nameID] = value;
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
        public Texture GetTexture(int nameID) => m_Textures.TryGetValue(nameID, out var v) ? v : null;
        public void SetTextureOffset(string name, Vector2 value) => SetTextureOffset(Shader.PropertyToID(name), value);
        public void SetTextureOffset(int nameID, Vector2 value) => m_Offsets[nameID] = value;
        public Vector2 GetTextureOffset(string name) => GetTextureOffset(Shader.PropertyToID(name));
        public Vector2 GetTextureOffset(int nameID) => m_Offsets.TryGetValue(nameID, out var v) ? v : Vector2.zero;
        public void SetTextureScale(string name, Vector2 value) => SetTextureScale(Shader.PropertyToID(name), value);
        public void SetTextureScale(int nameID, Vector2 value) => m_Scales[nameID] = value;
        public Vector2 GetTextureScale(string name) => GetTextureScale(Shader.PropertyToID(name));
        public Vector2 GetTextureScale(int nameID) => m_Scales.TryGetValue(nameID, out var v) ? v : Vector2.one;

        public void EnableKeyword(string keyword) => m_Keywords.Add(keyword);
        public void DisableKeyword(string keyword) => m_Keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => m_Keywords.Contains(keyword);

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) return;
            shader = mat.shader;
            m_RenderQueue = mat.m_RenderQueue;
            Copy(mat.m_Floats, m_Floats); Copy(mat.m_Ints, m_Ints); Copy(mat.m_Colors, m_Colors); Copy(mat.m_Vectors, m_Vectors);
            Copy(mat.m_Textures, m_Textures); Copy(mat.m_Offsets, m_Offsets); Copy(mat.m_Scales, m_Scales);
            m_Keywords.Clear(); m_Keywords.UnionWith(mat.m_Keywords);
        }
        static void Copy<T>(Dictionary<int, T> from, Dictionary<int, T> to) { to.Clear(); foreach (var kv in from) to[kv.Key] = kv.Value; }
    }
}
