// Stand-in for UnityEngine.RectTransform, Canvas, CanvasGroup and CanvasRenderer (no engine here): UI layout values
// with Unity's rect arithmetic (rect from anchors, parent rect and sizeDelta; a screen-space root canvas spans the
// screen divided by its scale factor); nothing is drawn.
using System;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class RectTransform : Transform
    {

        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_Pivot = new Vector2(0.5f, 0.5f), m_SizeDelta = new Vector2(100f, 100f);

        RectTransform ParentRect => parent as RectTransform;
        Vector2 ParentSize => ParentRect != null ? ParentRect.rect.size : Vector2.zero;

        // Where the pivot sits when anchoredPosition is zero, in the parent's local space.
        Vector2 AnchorReference
        {
            get
            {
                var p = ParentRect;
                if (p == null) return Vector2.zero;
                var pr = p.rect;
                return new Vector2(pr.x + pr.width * Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x),
                                   pr.y + pr.height * Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
            }
        }

        Vector2? ScreenCanvasSize
        {
            get
            {
                var canvas = gameObject != null ? gameObject.GetComponent<Canvas>() : null;
                if (canvas == null || canvas.renderMode == RenderMode.WorldSpace || !canvas.isRootCanvas) return null;
                var s = canvas.scaleFactor;
                if (s <= 0f) s = 1f;
                return new Vector2(Screen.width / s, Screen.height / s);
            }
        }

        public Rect rect
        {
            get
            {
                var size = ScreenCanvasSize ?? ParentSize * (m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get { var lp = localPosition; return new Vector2(lp.x, lp.y) - AnchorReference; }
            set { var r = AnchorReference; var lp = localPosition; localPosition = new Vector3(r.x + value.x, r.y + value.y, lp.z); }
        }

        // Changing anchors or pivot keeps anchoredPosition (the object moves), as in Unity.
        public Vector2 anchorMin { get => m_AnchorMin; set { var a = anchoredPosition; m_AnchorMin = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get => m_AnchorMax; set { var a = anchoredPosition; m_AnchorMax = value; anchoredPosition = a; } }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4) { Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements."); return; }
            var r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4) { Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements."); return; }
            GetLocalCorners(fourCornersArray);
            for (var i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }

        float m_ScaleFactor = 1f;
        // An enabled CanvasScaler on the same object decides the factor for the screen (as it does in Unity).
        public float scaleFactor
        {
            get { var s = gameObject != null ? gameObject.GetComponent<UI.CanvasScaler>() : null; return s != null && s.enabled ? s.ComputeScaleFactor(this) : m_ScaleFactor; }
            set => m_ScaleFactor = value;
        }

        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        /// <summary>
        /// This does nothing here. Unity runs a pending layout and graphics update of every canvas,
        /// but this stub computes rect values afresh on each read, so nothing is ever waiting to be
        /// updated.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
        float m_Alpha = 1f;

        public void SetAlpha(float alpha) => m_Alpha = alpha;
    }
}
