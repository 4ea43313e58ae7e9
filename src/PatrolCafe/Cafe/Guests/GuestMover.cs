/*
 * Extends the NavMesh waypoint mover with its own turning. The agent's own rotation is turned off,
 * and the guest yaws toward each waypoint until it is close to the final one. From there it blends
 * its yaw, by remaining distance, into the final waypoint's rotation, and snaps to that rotation
 * on arrival. The blend captures its starting yaw and distance on first use, and each MoveTo
 * clears it.
 */
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public class GuestMover : NavMeshMover
    {
        [Tooltip("Расстояние, когда поворот переключается c ориентации на точку на подкручивание к кватерниону вэйпоинта")]
        [SerializeField] private float _distanceForFinalRotation = 1f;

        /// <summary>
        /// Set on the first final-blend frame of a route and cleared by MoveTo; the two fields
        /// below are captured at that same moment.
        /// </summary>
        private bool _isRotatingToFinal;
        private Quaternion _finalStartRotation;
        private float _finalStartDistance;

        public override void MoveTo(Tables.WayPoint[] wayPoints)
        {
            base.MoveTo(wayPoints);
            NavMeshAgent.updateRotation = false;
            _isRotatingToFinal = false;
            // A route of a single waypoint starts already on the last one, so the agent rotates
            // itself and the final-rotation distance is halved. The field is never restored, so
            // repeated single-waypoint routes keep halving it, e.g. 1 → 0.5 → 0.25.
            if (IsLastWayPoint)
            {
                NavMeshAgent.SetDestination(LastWayPoint.Position);
                NavMeshAgent.updateRotation = true;
                _distanceForFinalRotation /= 2;
            }
        }

        protected override void OnDestinationReached()
        {
            base.OnDestinationReached();
            // After the base class stops the agent, the guest snaps exactly to the last waypoint's
            // rotation, removing any blend error left over.
            transform.rotation = LastWayPoint.Rotation;
        }

        protected override void RotateTowards(Tables.WayPoint target)
        {
            var distanceFinal = DistanceToFinalTarget();
            // Heading mode: faces the target on the XZ plane, easing by RotationSpeed × deltaTime
            // each frame; e.g. 0.03 with a 0.02 s frame gives a factor of 0.0006.
            if (distanceFinal > _distanceForFinalRotation || !IsLastWayPoint)
            {
                var dir = (target.Position - transform.position).normalized;
                var lookRot = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
                transform.rotation = Quaternion.Lerp(transform.rotation, lookRot, RotationSpeed * UnityEngine.Time.deltaTime);
            }
            else
            {
                RotateTowardsFinal(target);
            }
        }

        private void RotateTowardsFinal(Tables.WayPoint target)
        {
            var distanceFinal = DistanceToFinalTarget();
            if (!_isRotatingToFinal)
            {
                _finalStartRotation = transform.rotation;
                _finalStartDistance = distanceFinal;
                _isRotatingToFinal = true;
            }

            var targetToRotate = target.Rotation;
            // Progress runs from 0 at the blend start to 1 at the target; e.g. starting 1.0 away
            // and now 0.25 away gives 0.75.
            var diff = 1f - distanceFinal / _finalStartDistance;
            var startRotationY = _finalStartRotation.eulerAngles.y;
            var requiredFinalRotationY = targetToRotate.eulerAngles.y;
            var requiredRotationY = requiredFinalRotationY - startRotationY;

            //возвращаем круг на -180 - 180 при интерполяции
            if (Mathf.Abs(requiredRotationY) > 180)
            {
                // Example: a start yaw of 350 and a target of 10 give -340, so the target becomes
                // 370 and the blend turns 20 degrees through 360 instead of 340 degrees back.
                if (requiredRotationY > 0)
                {
                    requiredFinalRotationY -= 360;
                }
                else
                {
                    requiredFinalRotationY += 360;
                }
            }

            var currentRotation = transform.rotation.eulerAngles;
            // Both branches give the same blend from start yaw to target yaw by diff. Mathf.Lerp
            // clamps its factor, so a guest further away than at the blend start holds the start
            // yaw. Pitch and roll are kept as they are.
            var rotY = startRotationY > requiredFinalRotationY ?
                Mathf.Lerp(requiredFinalRotationY, startRotationY, 1 - diff) :
                Mathf.Lerp(startRotationY, requiredFinalRotationY, diff);
            transform.rotation = Quaternion.Euler(new Vector3(currentRotation.x, rotY, currentRotation.z));
        }

        private float DistanceToFinalTarget()
        {
            // Horizontal distance only, so a height difference between guest and waypoint doesn't
            // delay the final blend.
            return Vector3.Distance(GetXZVector(transform.position), GetXZVector(LastWayPoint.Position));
        }

        private Vector2 GetXZVector(Vector3 vector)
        {
            return new Vector2(vector.x, vector.z);
        }
    }
}
