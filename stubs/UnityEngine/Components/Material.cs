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

        public static int PropertyToID(string name)
        {
            name ??= "";
            if (!s_Ids.TryGetValue(name, out var id)) { id = s_Ids.Count + 1; s_Ids[name] = id; }
            return id;
        }

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Unity returns null for a shader name it cannot find. This stub creates and caches a
            // shader for any non-empty name, so a misspelt name still gives a working material.
            if (!s_Shaders.TryGetValue(name, out var s)) { s = new Shader { name = name }; s_Shaders[name] = s; }
            return s;
        }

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

        public Color color { get => GetColor(s_Color); set => SetColor(s_Color, value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset(s_MainTex); set => SetTextureOffset(s_MainTex, value); }

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => m_Floats[nameID] = value;
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int nameID, Color value) => m_Colors[nameID] = value;
        public Color GetColor(int nameID) => m_Colors.TryGetValue(nameID, out var v) ? v : (nameID == s_Color ? Color.white : (Color)GetVector(nameID));
        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public void SetVector(int nameID, Vector4 value) => m_Vectors[nameID] = value;
        public Vector4 GetVector(int nameID) => m_Vectors.TryGetValue(nameID, out var v) ? v : (m_Colors.TryGetValue(nameID, out var c) ? (Vector4)c : Vector4.zero);
        public void SetTextureOffset(int nameID, Vector2 value) => m_Offsets[nameID] = value;
        public Vector2 GetTextureOffset(int nameID) => m_Offsets.TryGetValue(nameID, out var v) ? v : Vector2.zero;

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
