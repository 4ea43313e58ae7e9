// Stand-in for UnityEngine physics (Rigidbody, Collider family, Collision, ContactPoint, RaycastHit, Physics)
// (no engine here): bodies and colliders hold their values; nothing is simulated. Rays are tested against the
// colliders' world bounds; collisions and triggers happen only when a test delivers them
// (Physics.SimulateCollision).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public RigidbodyConstraints constraints { get; set; }
        public int solverIterations { get; set; } = 6;
        public int solverVelocityIterations { get; set; } = 1;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>
        /// This sets the transform at once. Unity moves a kinematic body to the target during the
        /// next physics step, with interpolation if that is enabled.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get; set; }

        internal virtual Bounds LocalBounds => new Bounds(Vector3.zero, Vector3.zero);
        public Bounds bounds => SpriteRenderer.TransformBounds(transform, LocalBounds);

        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            // The test is against the world-space box from bounds, so a sphere or a rotated box is
            // hit as its enclosing box. The normal is the reversed ray direction, whereas Unity
            // tests the real shape and reports the surface normal.
            if (!bounds.IntersectRay(ray, out var d) || d > maxDistance) return false;
            hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this, normal = -ray.direction };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBounds => new Bounds(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds LocalBounds => new Bounds(center, Vector3.one * (radius * 2f));
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider, float separation = 0f)
        {
            this.point = point; this.normal = normal; this.thisCollider = thisCollider; this.otherCollider = otherCollider; this.separation = separation;
        }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider thisCollider { get; set; }
        public Collider otherCollider { get; set; }
        public float separation { get; set; }
    }

    // What a collision reports about the other party. Tests build one with the constructor or the setters.
    public class Collision
    {
        public Collision() { }
        public Collision(Collider other, Vector3 relativeVelocity = default, params ContactPoint[] contacts)
        {
            collider = other; this.relativeVelocity = relativeVelocity; this.contacts = contacts ?? new ContactPoint[0];
        }

        public Collider collider { get; set; }
        public Vector3 relativeVelocity { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
    }

    public static class Physics
    {

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => RaycastAll(ray, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            var hits = new List<RaycastHit>();
            var triggers = queryTriggerInteraction == QueryTriggerInteraction.Collide || (queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (c.isTrigger && !triggers) || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                if (c.Raycast(ray, out var hit, maxDistance)) hits.Add(hit);
            }
            // Unity gives RaycastAll hits in no particular order. This stub always returns them
            // nearest first.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // Not Unity API: delivers a collision between two colliders as the engine would, sending
        // OnCollisionEnter/Stay/Exit(Collision) to each side's scripts with a Collision describing the other.
        public static void SimulateCollision(Collider a, Collider b, Vector3 relativeVelocity = default, string message = "OnCollisionEnter")
        {
            var point = a.ClosestPoint(b.transform.position);
            a.gameObject.SendMessage(message, new Collision(b, relativeVelocity, new ContactPoint(point, Vector3.up, a, b)), SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage(message, new Collision(a, -relativeVelocity, new ContactPoint(point, Vector3.down, b, a)), SendMessageOptions.DontRequireReceiver);
        }
    }
}
