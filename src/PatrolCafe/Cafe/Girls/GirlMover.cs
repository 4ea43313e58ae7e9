/*
 * Navigation mover for one girl, built on NavMeshMover. When the base reports the destination
 * reached, IsFinalAction is set and the end action chosen by the controller decides what follows.
 * JumpToNext finishes at once; InstantRotate snaps to the last waypoint's rotation; Rotate turns
 * her there gradually in DoUpdate; Wait does nothing further. All but JumpToNext hold until the
 * controller calls ReachDestination. Pausing sets agent speed to zero.
 */
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlMover : NavMeshMover
    {
        private const float Eps = 0.001f;

        private IConfigGirls _configGirls;
        private GirlWayPointActions _wayPointAction;
        
        /// <summary>
        /// Agent speed read in Awake and restored when Pause(false) is called.
        /// </summary>
        private float _defaultSpeed;

        public GirlMover()
        {
        }

        public ChangableProperty<bool> IsFinalAction { get; private set; }
        public bool IsFinalRotationOn { get; private set; }

        private void Awake()
        {
            IsFinalAction = new ChangableProperty<bool>();
            _defaultSpeed = NavMeshAgent.speed;
        }

        public void Init(IConfigGirls configGirls)
        {
            _configGirls = configGirls;
        }

        public void ReachDestination()
        {
            IsFinalAction.Value = false;
            // Calls the base handler, not this class's override, so the end action is not run
            // again.
            base.OnDestinationReached();
        }

        public void SwitchToLastWaypoint()
        {
            // Jumps straight to the last index (for example, step 2 of three waypoints) before
            // completing the step.
            CurrentStep.Value = WayPoints.Length - 1;
            base.OnWayPointStepComplete();
        }

        public void ReachWayPointStep()
        {
            // Hands rotation back to the agent, which the step override had turned off.
            NavMeshAgent.updateRotation = true;
            base.OnWayPointStepComplete();
        }
        
        public void RunAgent(bool isOn)
        {
            RunAgentMove(isOn);
        }

        public void Pause(bool isPaused)
        {
            float spd = isPaused ? 0f : _defaultSpeed;
            NavMeshAgent.speed = spd;
        }

        public void SetEndAction(GirlWayPointActions action)
        {
            _wayPointAction = action;
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            if (!IsFinalRotationOn) { return; }
            // Turns toward the last waypoint's rotation at RotationSpeed degrees per second until
            // the two rotations match within the dot-product tolerance.
            IsFinalRotationOn = !IsRotationComplete(transform.rotation, LastWayPoint.Rotation);
            if (IsFinalRotationOn)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, LastWayPoint.Rotation, _configGirls.RotationSpeed * UnityEngine.Time.deltaTime);
            }
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            // Clears the change flag, so a new final action is reported only until the next late
            // update.
            IsFinalAction.Reset();
        }

        public void UpdateAreaMask(int mask)
        {
            NavMeshAgent.areaMask = mask;
        }

        protected override void OnWayPointStepComplete()
        {
            // Overrides the base step handler without calling it: the agent stops steering
            // rotation, and she snaps to the previous waypoint's rotation.
            NavMeshAgent.updateRotation = false;
            transform.rotation = PrevWayPoint.Rotation;
        }

        protected override void OnDestinationReached()
        {
            IsFinalAction.Value = true;
            IsFinalRotationOn = _wayPointAction == GirlWayPointActions.Rotate;

            switch (_wayPointAction)
            {
                case GirlWayPointActions.JumpToNext:
                    ReachDestination();
                    break;

                case GirlWayPointActions.Rotate:
                case GirlWayPointActions.Wait:
                    break;

                case GirlWayPointActions.InstantRotate:
                    transform.rotation = LastWayPoint.Rotation;
                    break;
            }
        }

        private static bool IsRotationComplete(Quaternion left, Quaternion right)
        {
            // The absolute dot product treats q and -q as the same rotation; a value of 0.999 or
            // more counts as aligned.
            return Mathf.Abs(Quaternion.Dot(left, right)) >= 1f - Eps;
        }
    }
}
