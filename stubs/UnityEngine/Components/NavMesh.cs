// Stand-in for UnityEngine.AI (NavMeshAgent, NavMesh, NavMeshPath, NavMeshHit, NavMeshObstacle) (no engine here):
// there is no navigation mesh; an agent walks its transform in a straight line toward its destination at its
// speed each frame (stopping within stoppingDistance) and reports the remaining distance. Area names answer
// from Unity's built-in table (Walkable 0, Not Walkable 1, Jump 2) plus the names registered with NavMesh.RegisterArea.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }
    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }
    public enum NavMeshObstacleShape { Capsule = 0, Box = 1 }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
        public Vector3[] corners => (Vector3[])m_Corners.Clone();
        public int GetCornersNonAlloc(Vector3[] results) { var n = Math.Min(results.Length, m_Corners.Length); Array.Copy(m_Corners, results, n); return n; }
        public void ClearCorners() { m_Corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        static readonly List<string> s_Areas = new List<string> { "Walkable", "Not Walkable", "Jump" };

        // Not Unity API: names an area (as the project's navigation settings would); returns its index.
        public static int RegisterArea(string areaName)
        {
            var i = s_Areas.IndexOf(areaName);
            if (i >= 0) return i;
            if (s_Areas.Count >= 32) return -1;
            s_Areas.Add(areaName);
            return s_Areas.Count - 1;
        }

        public static int GetAreaFromName(string areaName) => s_Areas.IndexOf(areaName);
        public static float GetAreaCost(int areaIndex) => 1f;
        public static void SetAreaCost(int areaIndex, float cost) { }
        public static float avoidancePredictionTime { get; set; } = 2f;
        public static int pathfindingIterationsPerFrame { get; set; } = 100;

        // Straight paths over an unbounded walkable plane.
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.m_Corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, mask = 1, hit = true };
            return true;
        }
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, normal = Vector3.up, distance = Vector3.Distance(sourcePosition, targetPosition), mask = 1, hit = false };
            return false;
        }
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, hit = false };
            return false;
        }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        [NonSerialized] Vector3 m_Destination;
        [NonSerialized] bool m_HasPath;
        [NonSerialized] Vector3 m_Velocity;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool autoBraking { get; set; } = true;
        public bool autoRepath { get; set; } = true;
        public bool autoTraverseOffMeshLink { get; set; } = true;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool updateUpAxis { get; set; } = true;
        public bool isStopped { get; set; }
        public int areaMask { get; set; } = NavMesh.AllAreas;
        public int agentTypeID { get; set; }
        public float baseOffset { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int avoidancePriority { get; set; } = 50;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

        public bool isOnNavMesh => isActiveAndEnabled;
        public bool isOnOffMeshLink => false;
        public bool pathPending => false;
        public bool hasPath => m_HasPath;
        public bool isPathStale => false;
        public NavMeshPathStatus pathStatus => m_HasPath ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid;
        public Vector3 pathEndPosition => m_HasPath ? m_Destination : transform.position;
        public Vector3 steeringTarget => m_HasPath ? m_Destination : transform.position;
        public Vector3 nextPosition { get => transform.position; set => transform.position = value; }
        public Vector3 desiredVelocity => m_HasPath && !isStopped && RemainingRaw > stoppingDistance ? (m_Destination - transform.position).normalized * speed : Vector3.zero;
        public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
        public NavMeshPath path
        {
            get { var p = new NavMeshPath { m_Corners = m_HasPath ? new[] { transform.position, m_Destination } : new Vector3[0] }; p.status = pathStatus; return p; }
            set => SetPath(value);
        }

        float RemainingRaw => Vector3.Distance(transform.position, m_Destination);
        // Straight-line distance to the destination; 0 without a path.
        public float remainingDistance => m_HasPath ? RemainingRaw : 0f;

        public Vector3 destination { get => m_HasPath ? m_Destination : transform.position; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            m_Destination = target;
            m_HasPath = true;
            return true;
        }
        public bool SetPath(NavMeshPath path)
        {
            if (path == null || path.m_Corners.Length == 0) { ResetPath(); return false; }
            return SetDestination(path.m_Corners[path.m_Corners.Length - 1]);
        }
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) => NavMesh.CalculatePath(transform.position, targetPosition, areaMask, path);
        public void ResetPath() { m_HasPath = false; m_Velocity = Vector3.zero; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; ResetPath(); return true; }
        public void Move(Vector3 offset) => transform.position += offset;
        [Obsolete("Set isStopped to true instead.")] public void Stop() => isStopped = true;
        [Obsolete("Set isStopped to false instead.")] public void Resume() => isStopped = false;
        public bool SamplePathPosition(int areaMask, float maxDistance, out NavMeshHit hit) { hit = new NavMeshHit { position = transform.position, normal = Vector3.up }; return false; }
        public bool FindClosestEdge(out NavMeshHit hit) => NavMesh.FindClosestEdge(transform.position, out hit, areaMask);
        public bool Raycast(Vector3 targetPosition, out NavMeshHit hit) => NavMesh.Raycast(transform.position, targetPosition, out hit, areaMask);
        public void CompleteOffMeshLink() { }
        public void ActivateCurrentOffMeshLink(bool activated) { }

        // Called by the frame loop: one straight step toward the destination.
        void Update()
        {
            if (!m_HasPath || isStopped) { m_Velocity = Vector3.zero; return; }
            var pos = transform.position;
            var to = m_Destination - pos;
            var dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-5f) { m_Velocity = Vector3.zero; return; }
            var step = Math.Min(speed * Time.deltaTime, dist - stoppingDistance);
            var dir = to / dist;
            m_Velocity = Time.deltaTime > 0f ? dir * (step / Time.deltaTime) : Vector3.zero;
            if (updatePosition) transform.position = pos + dir * step;
            if (updateRotation)
            {
                var flat = new Vector3(dir.x, 0f, dir.z);
                if (flat.sqrMagnitude > 1e-8f)
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
            }
        }
    }

    public sealed class NavMeshObstacle : Behaviour
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool carving { get; set; }
        public NavMeshObstacleShape shape { get; set; } = NavMeshObstacleShape.Capsule;
        public Vector3 velocity { get; set; }
    }
}
