/*
 * Extends the NavMesh mover so a plot character steers its own heading while walking, then turns
 * in place to the last waypoint's rotation once it arrives. OnDestinationReached sets a
 * pending-rotation flag, and DoUpdate services it each frame. Until that turn ends, FinishedMoving
 * stays false and IsRotating stays true; the views read both to switch to idle.
 */
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.PlotCharacters
{
    public class PlotCharacterMover : NavMeshMover
    {

        private Quaternion _finalStartRotation;
        private float _finalStartDistance;
        private bool _isRotatingToFinal;
        private bool _isNeedRotate;

        /// <summary>
        /// True only when the agent is inactive, stopped or has no waypoints, and no final turn is
        /// pending.
        /// </summary>
        public override bool FinishedMoving =>
            (!NavMeshAgent.isActiveAndEnabled ||
             NavMeshAgent.isStopped ||
             WayPoints == null) && !_isNeedRotate;
        
        public override bool IsRotating => _isNeedRotate;
        
        public override void DoUpdate()
        {
            base.DoUpdate();
            if (_isNeedRotate)
            {
                UpdateRotate();
            }
        }
        
        /// <summary>
        /// Agent rotation is switched off so RotateTowards controls the heading. When the base
        /// reports the last waypoint, the agent is sent straight there and steers itself again.
        /// </summary>
        public override void MoveTo(WayPoint[] wayPoints)
        {
            base.MoveTo(wayPoints);
            NavMeshAgent.updateRotation = false;
            _isRotatingToFinal = false;

            if (IsLastWayPoint)
            {
                NavMeshAgent.SetDestination(LastWayPoint.Position);
                NavMeshAgent.updateRotation = true;
            }
        }

        protected override void OnDestinationReached()
        {
            base.OnDestinationReached();
            _isNeedRotate = true;
        }

        protected override void RotateTowards(WayPoint target)
        {
            // The direction is flattened to the XZ plane, so the character only yaws and never
            // tilts toward points above or below it.
            var targetPosition = (target.Position - transform.position).normalized;
            var targetRotation =
                Quaternion.LookRotation(new Vector3(targetPosition.x, 0, targetPosition.z));
            transform.rotation =
                Quaternion.RotateTowards(transform.rotation, targetRotation, RotationSpeed * UnityEngine.Time.deltaTime);
        }

        private void UpdateRotate()
        {
            // Turns by at most RotationSpeed * deltaTime degrees per frame. For example, a speed
            // of 180 at 0.02 s per frame gives 3.6 degrees, so a 90 degree turn takes 25 frames.
            // RotateTowards lands exactly on the target on the final step, and the equality check
            // then ends the turn.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, LastWayPoint.Rotation, RotationSpeed * UnityEngine.Time.deltaTime);
            if (transform.rotation == LastWayPoint.Rotation)
            {
                _isNeedRotate = false;
            }
        }

        private void RotateTowardsFinal(WayPoint target)
        {
            var distance = DistanceToFinalTarget();
            if (!_isRotatingToFinal)
            {
                _finalStartRotation = transform.rotation;
                _finalStartDistance = distance;
                _isRotatingToFinal = true;
            }

            var finalRotation = target.Rotation;

            var lerpTime = 1.0f - distance / _finalStartDistance;

            var startAngle = _finalStartRotation.eulerAngles.y;
            var endAngle = finalRotation.eulerAngles.y;
            var diff = endAngle - startAngle;

            if (Mathf.Abs(diff) > 180f)
            {
                if (diff > 0)
                {
                    endAngle -= 360;
                }
                else
                {
                    endAngle += 360;
                }
            }

            var temp = transform.rotation.eulerAngles;

            var angle = startAngle > endAngle
                ? Mathf.Lerp(endAngle, startAngle, 1f - lerpTime)
                : Mathf.Lerp(startAngle, endAngle, lerpTime);
            transform.rotation = Quaternion.Euler(new Vector3(temp.x, angle, temp.z));
        }

        private float DistanceToFinalTarget()
        {
            return Vector3.Distance(transform.position, LastWayPoint.Position);
        }
    }
}
