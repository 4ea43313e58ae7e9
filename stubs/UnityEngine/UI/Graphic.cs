// Stand-in for UnityEngine.UI graphics (Graphic, MaskableGraphic, Image, RawImage, Text) (no engine here): they hold
// their values; nothing is drawn.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine
{

}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set { if (m_Color == value && m_Color.Equals(value)) return; m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public CanvasRenderer canvasRenderer { get { var r = GetComponent<CanvasRenderer>(); return r != null ? r : gameObject.AddComponent<CanvasRenderer>(); } }

        // Counts of dirty marks (nothing rebuilds them).
        public int verticesDirtyCount { get; private set; }
        public int materialDirtyCount { get; private set; }
        public int layoutDirtyCount { get; private set; }
        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetLayoutDirty() => layoutDirtyCount++;
        public virtual void SetVerticesDirty() => verticesDirtyCount++;
        public virtual void SetMaterialDirty() => materialDirtyCount++;

    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        [SerializeField] Sprite m_Sprite;
        [SerializeField] Type m_Type;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        /// <summary>
        /// Marks vertices dirty on every set, even with the same value, where Unity marks them only
        /// when the type changes. verticesDirtyCount counts each call.
        /// </summary>
        public Type type { get => m_Type; set { m_Type = value; SetVerticesDirty(); } }
        /// <summary>
        /// Clamped to 0..1 as in Unity (1.5 stores 1), but vertices are marked dirty on every set,
        /// where Unity marks them only when the clamped value changes.
        /// </summary>
        public float fillAmount { get => m_FillAmount; set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }

    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get => m_Texture; set { if (m_Texture == value) return; m_Texture = value; SetMaterialDirty(); } }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";

        /// <summary>
        /// Null and empty both store an empty string. Clearing text that was set marks both
        /// vertices and layout dirty here, where Unity marks only the vertices in that case.
        /// </summary>
        public virtual string text { get => m_Text; set { var v = value ?? ""; if (m_Text == v) return; m_Text = v; SetVerticesDirty(); SetLayoutDirty(); } }

    }
}
