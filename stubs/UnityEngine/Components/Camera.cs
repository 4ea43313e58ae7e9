// Stand-in for UnityEngine.Camera, Projector and Gizmos (no engine here): cameras hold their settings and map points
// between world, viewport and screen with a plain projection from their transform (no scale); nothing renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{

    public class Camera : Behaviour
    {

        float m_Aspect = -1f;

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public int pixelWidth => (int)((targetTexture != null ? targetTexture.width : Screen.width) * rect.width);
        public int pixelHeight => (int)((targetTexture != null ? targetTexture.height : Screen.height) * rect.height);
        public Rect pixelRect => new Rect(rect.x * pixelWidth, rect.y * pixelHeight, pixelWidth, pixelHeight);
        public float aspect { get => m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => m_Aspect = value; }

        // The enabled camera tagged "MainCamera" in a live scene, else the first enabled one.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in allCameras)
                {
                    if (c.CompareTag("MainCamera")) return c;
                    // Unity returns null when no enabled camera is tagged MainCamera; this stub
                    // instead falls back to the enabled camera with the lowest depth.
                    first ??= c;
                }
                return first;
            }
        }
        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (var c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled) list.Add(c);
                list.Sort((a, b) => a.depth.CompareTo(b.depth));
                return list.ToArray();
            }
        }

        // Camera space here: x right, y up, z forward (distance in front of the camera).
        Vector3 ToLocal(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);
        Vector3 ToWorld(Vector3 local) => transform.position + transform.rotation * local;
        float HalfHeightAt(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var l = ToLocal(position);
            var h = HalfHeightAt(l.z);
            if (h == 0f) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(0.5f + l.x / (2f * h * aspect), 0.5f + l.y / (2f * h), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var h = HalfHeightAt(position.z);
            return ToWorld(new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z));
        }
        public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(pixelRect.x + position.x * pixelWidth, pixelRect.y + position.y * pixelHeight, position.z);
        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(
            pixelWidth > 0 ? (position.x - pixelRect.x) / pixelWidth : 0f, pixelHeight > 0 ? (position.y - pixelRect.y) / pixelHeight : 0f, position.z);
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Ray ViewportPointToRay(Vector3 position)
        {
            var near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var dir = orthographic ? transform.forward : near - transform.position;
            return new Ray(near, dir);
        }
        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

    }

    public sealed class Projector : Behaviour
    {
        public float farClipPlane { get; set; } = 100f;
    }

    // Stand-in for UnityEngine.Gizmos: editor drawing, which does nothing outside the editor; holds color and matrix.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
