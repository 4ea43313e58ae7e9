// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer and SpriteRenderer (no engine here):
// renderers hold their materials, sorting and sprite values; nothing is drawn.
using System;

namespace UnityEngine
{
    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }

    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        [NonSerialized] bool m_Instanced;

        public int sortingOrder { get; set; }

        /// <summary>
        /// Only SpriteRenderer overrides this. Mesh and skinned renderers therefore report a
        /// zero-size box at the transform's position, while Unity uses the bounds of the drawn
        /// mesh.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public Material sharedMaterial
        {
            get => m_Materials != null && m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials == null || m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }
        public Material[] sharedMaterials
        {
            get => (Material[])(m_Materials ?? new Material[0]).Clone();
            set { m_Materials = (Material[])(value ?? new Material[0]).Clone(); m_Instanced = false; }
        }

        // Reading material(s) gives this renderer its own copies of its materials, once (as Unity does).
        public Material material
        {
            get { MakeInstances(); return m_Materials[0]; }
            set { sharedMaterial = value; m_Instanced = true; }
        }

        void MakeInstances()
        {
            if (m_Materials == null || m_Materials.Length == 0) { m_Materials = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material (Instance)" } }; m_Instanced = true; }
            if (m_Instanced) return;
            for (var i = 0; i < m_Materials.Length; i++)
            {
                var src = m_Materials[i];
                m_Materials[i] = src == null ? null : new Material(src) { name = src.name + " (Instance)" };
            }
            m_Instanced = true;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        Vector2 m_Size;
        bool m_SizeSet;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get; set; } = Color.white;
        public SpriteDrawMode drawMode { get; set; }
        // The sprite's own size until size is set (as for Sliced/Tiled drawing).
        public Vector2 size { get => m_SizeSet ? m_Size : SpriteSize; set { m_Size = value; m_SizeSet = true; } }

        Vector2 SpriteSize => m_Sprite == null ? Vector2.zero : (Vector2)m_Sprite.bounds.size;

        public override Bounds bounds
        {
            get
            {
                if (m_Sprite == null) return new Bounds(transform.position, Vector3.zero);
                var local = m_Sprite.bounds;
                if (drawMode != SpriteDrawMode.Simple && m_SizeSet) local = new Bounds(local.center, new Vector3(m_Size.x, m_Size.y, 0f));
                return TransformBounds(transform, local);
            }
        }

        // World AABB of a local box under a transform.
        internal static Bounds TransformBounds(Transform t, Bounds local)
        {
            var c = t.TransformPoint(local.center);
            var e = local.extents;
            var m = t.localToWorldMatrix;
            var ext = new Vector3(
                Math.Abs(m.m00 * e.x) + Math.Abs(m.m01 * e.y) + Math.Abs(m.m02 * e.z),
                Math.Abs(m.m10 * e.x) + Math.Abs(m.m11 * e.y) + Math.Abs(m.m12 * e.z),
                Math.Abs(m.m20 * e.x) + Math.Abs(m.m21 * e.y) + Math.Abs(m.m22 * e.z));
            return new Bounds(c, ext * 2f);
        }
    }
}
