/*
 * Moves an object along a list of waypoints with a NavMeshAgent, aiming at one waypoint at a time.
 * MoveTo drops null entries, resets the step to 0, aims the agent at the first waypoint and
 * unstops it. Each DoUpdate, once the agent has a path, checks for arrival at the last waypoint;
 * otherwise, when an intermediate waypoint is close enough, it advances the step and re-aims the
 * agent. Subclasses hook in through RotateTowards, OnWayPointStepComplete and
 * OnDestinationReached. FinishedMoving becomes true on arrival and is cleared by the next
 * DoLateUpdate, so it is only visible in between.
 */
using System.Linq;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Tables;
using UnityEngine;
using UnityEngine.AI;

namespace PatrolCafe.Cafe.Guests
{
    public class NavMeshMover : BaseViewMover
    {
        [SerializeField] private NavMeshAgent _navMeshAgent;
        [SerializeField] private float _rotationSpeed = 0.03f;
        [Tooltip("Расстояние, когда происходит переключение с одного вэйпоинта на другой")]
        [SerializeField] private float _closeToWaypointDistance = 0.6f;

        protected NavMeshAgent NavMeshAgent => _navMeshAgent;
    
        private ChangableProperty<int> _currentStep;
        /// <summary>
        /// Created on first access.
        /// </summary>
        public ChangableProperty<int> CurrentStep => _currentStep ?? (_currentStep = new ChangableProperty<int>());
        protected WayPoint[] WayPoints { get; private set; }

        /// <summary>
        /// These accessors index WayPoints by CurrentStep and return null while no route is set;
        /// IsLastWayPoint is true in that case.
        /// </summary>
        protected WayPoint LastWayPoint => WayPoints == null ? null : WayPoints[WayPoints.Length - 1];
        protected WayPoint PrevWayPoint => WayPoints == null ? null : WayPoints[CurrentStep.Value - 1];
        protected bool IsLastWayPoint => WayPoints == null || CurrentStep.Value == WayPoints.Length - 1;
        protected float RotationSpeed => _rotationSpeed;
        protected WayPoint CurrentWayPoint => WayPoints == null ? null : WayPoints[CurrentStep.Value];

        public override bool FinishedMoving => _finishedMoving;
        public override bool IsRotating => NavMeshAgent.updateRotation;

        private bool _startedMoving;
        private bool _finishedMoving;
        private Vector3 _debuggingDrawVector;
        /// <summary>
        /// A null list is ignored and any earlier route stays; an all-null list leaves no route.
        /// </summary>
        public override void MoveTo(Tables.WayPoint[] wayPoints)
        {
            if (wayPoints == null)
            {
                return;
            }

            // A new route starts at its first waypoint, so the step is reset before the
            // destination is taken from it.
            ResetCurrentStep();
            if (!UpdateWayPoints(wayPoints))
            {
                return;
            }
            RunAgentMove(true);
        }

        /// <summary>
        /// Keeps the current step, so that step must be a valid index into the filtered array.
        /// Returns false, leaving an empty route, when every entry is null.
        /// </summary>
        public bool UpdateWayPoints(Tables.WayPoint[] wayPoints)
        {
            WayPoints = wayPoints.Where(x => x != null).ToArray();
            if (WayPoints.Length == 0)
            {
                return false;
            }
            
            SetDestination(CurrentWayPoint.Position);
            // Only feeds the red debug line drawn in DoUpdate.
            _debuggingDrawVector = LastWayPoint.Position;
            return true;
        }
    
        public override void DoUpdate()
        {
            if(WayPoints!=null && WayPoints.Length>0)
            {
                Debug.DrawLine(_debuggingDrawVector, LastWayPoint.Position, Color.red);
                Debug.DrawLine(transform.position, LastWayPoint.Position, Color.green);
                Debug.DrawLine(transform.position, CurrentWayPoint.Position, Color.cyan);
            }

            // Runs only while a destination is set, the agent is not stopped and the path has been
            // computed, so remainingDistance refers to the current target.
            if (_startedMoving && !_navMeshAgent.isStopped && !_navMeshAgent.pathPending)
            {
                CheckDestinationReached();
                Move();
            }
        }

        public override void DoLateUpdate()
        {
            _finishedMoving = false;
            CurrentStep.Reset();
        }

        public override void SetSpeed(float speed)
        {
            NavMeshAgent.speed = speed;
        }

        private void CheckDestinationReached()
        {
            // Arrival counts only on the last waypoint and within the agent's stopping distance.
            // Clearing _startedMoving stops further checks until a new destination is set.
            if (_navMeshAgent.remainingDistance > _navMeshAgent.stoppingDistance ||
                !IsLastWayPoint)
            {
                return;
            }
            _startedMoving = false;
            OnDestinationReached();
        }

        private void Move()
        {
            if(_finishedMoving)
            {
                return;
            }

            RotateTowards(WayPoints[CurrentStep.Value]);
            // Intermediate waypoints are passed early: e.g. a stopping distance of 0.2 and a
            // _closeToWaypointDistance of 0.6 switch at 0.8. _startedMoving is cleared here and
            // set again by SetDestination in OnWayPointStepComplete, so an override that skips the
            // base call leaves the mover idle.
            if (!IsLastWayPoint && _navMeshAgent.remainingDistance <= _navMeshAgent.stoppingDistance + _closeToWaypointDistance)
            {
                _startedMoving = false;
                CurrentStep.Value++;
                OnWayPointStepComplete();
            }
        }

        private void SetDestination(Vector3 position)
        {
            _startedMoving = true;
            _navMeshAgent.SetDestination(position);
        }

        private void ResetCurrentStep()
        {
            CurrentStep.Value = 0;
            CurrentStep.Reset();
        }

        protected virtual void RotateTowards(Tables.WayPoint target)
        {
        }
    
        protected virtual void OnWayPointStepComplete()
        {
            SetDestination(CurrentWayPoint.Position);
        }

        protected virtual void OnDestinationReached()
        {
            // Stops the agent, rewinds the step to 0 and raises FinishedMoving; GuestMover runs
            // this before snapping its rotation.
            RunAgentMove(false);
            ResetCurrentStep();
            _finishedMoving = true;
        }

        protected void RunAgentMove(bool isOn)
        {
            _navMeshAgent.isStopped = !isOn;
        }
    }
}
