// Stand-in for UnityEngine.UI layout and canvas helpers (layout groups, LayoutRebuilder, CanvasScaler,
// GraphicRaycaster, Shadow/Outline) and UnityEngine.RectOffset (no engine here):
// they hold their settings; layout is not computed (rebuilds do nothing). CanvasScaler computes the canvas
// scale factor for the screen size as Unity documents it.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        [SerializeField] int m_Left, m_Right, m_Top, m_Bottom;
        public RectOffset() { }
        public int vertical => m_Top + m_Bottom;
        public override string ToString() => "RectOffset (l:" + m_Left + " r:" + m_Right + " t:" + m_Top + " b:" + m_Bottom + ")";
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();

        public RectOffset padding { get => m_Padding; set => m_Padding = value; }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;
        public float spacing { get => m_Spacing; set => m_Spacing = value; }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;

        public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
    }

    public class LayoutRebuilder
    {
        // Layout is not computed here: a rebuild changes nothing.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        public enum Unit { Centimeters = 0, Millimeters = 1, Inches = 2, Points = 3, Picas = 4 }

        public ScaleMode uiScaleMode { get; set; } = ScaleMode.ConstantPixelSize;
        /// <summary>
        /// Any value is stored as given here, while Unity's setter raises values below 0.01 to
        /// 0.01.
        /// </summary>
        public float scaleFactor { get; set; } = 1f;
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
        public Unit physicalUnit { get; set; } = Unit.Points;
        public float fallbackScreenDPI { get; set; } = 96f;

        // The scale Unity's scaler gives the canvas for the current screen.
        internal float ComputeScaleFactor(Canvas canvas)
        {
            // A world-space canvas always gets 1 here, while Unity gives it dynamicPixelsPerUnit,
            // which is 1 by default.
            if (canvas.renderMode == RenderMode.WorldSpace) return 1f;
            switch (uiScaleMode)
            {
                case ScaleMode.ScaleWithScreenSize:
                {
                    // Reference sizes below 1 count as 1 here, while Unity keeps them and only
                    // moves a zero to a tiny value.
                    float w = Screen.width, h = Screen.height, rw = Math.Max(1f, referenceResolution.x), rh = Math.Max(1f, referenceResolution.y);
                    switch (screenMatchMode)
                    {
                        case ScreenMatchMode.Expand: return Math.Min(w / rw, h / rh);
                        case ScreenMatchMode.Shrink: return Math.Max(w / rw, h / rh);
                        default:
                            var logW = Math.Log(w / rw, 2); var logH = Math.Log(h / rh, 2);
                            return (float)Math.Pow(2, logW + (logH - logW) * matchWidthOrHeight);
                    }
                }
                case ScaleMode.ConstantPhysicalSize:
                {
                    var dpi = Screen.dpi > 0f ? Screen.dpi : fallbackScreenDPI;
                    var unitsPerInch = physicalUnit switch { Unit.Centimeters => 2.54f, Unit.Millimeters => 25.4f, Unit.Inches => 1f, Unit.Points => 72f, _ => 6f };
                    return dpi / unitsPerInch;
                }
                default: return scaleFactor;
            }
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public override Camera eventCamera
        {
            // A world-space canvas with no worldCamera gives null here, while Unity's raycaster
            // falls back to Camera.main.
            get { var c = GetComponent<Canvas>(); return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera; }
        }
    }

    [RequireComponent(typeof(Graphic))]
    public abstract class BaseMeshEffect : UIBehaviour
    {
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow { }
}
