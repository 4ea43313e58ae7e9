// Stand-in for UnityEngine.AI (NavMeshAgent, NavMesh) (no engine here):
// there is no navigation mesh; an agent walks its transform in a straight line toward its destination at its
// speed each frame (stopping within stoppingDistance) and reports the remaining distance. Area names answer
// from Unity's built-in table (Walkable 0, Not Walkable 1, Jump 2) plus the names registered with NavMesh.RegisterArea.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{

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

    }

    public sealed class NavMeshAgent : Behaviour
    {
        [NonSerialized] Vector3 m_Destination;
        [NonSerialized] bool m_HasPath;
        [NonSerialized] Vector3 m_Velocity;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float stoppingDistance { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public int areaMask { get; set; } = NavMesh.AllAreas;
        public float radius { get; set; } = 0.5f;

        public bool pathPending => false;

        float RemainingRaw => Vector3.Distance(transform.position, m_Destination);
        // Straight-line distance to the destination; 0 without a path.
        public float remainingDistance => m_HasPath ? RemainingRaw : 0f;

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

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

}
