using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using PatrolCafe.Input;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    /// <summary>
    /// Waitress view: walks with its GirlMover, plays its GirlAnimator, shows the level-up and
    /// gift bubbles, holds tools and takes clicks on itself.
    /// </summary>
    public class GirlView : ClickableMonoBehaviour, IGirlView
    {
        [SerializeField] private GirlMover _mover;
        [SerializeField] private GirlAnimator _animator;
        [SerializeField] private SkinView _skinView;
        [SerializeField] private List<GirlsBubbleData> _bubbles = new List<GirlsBubbleData>();
        [SerializeField] private Transform _toolsRoot;

        private readonly GirlToolPrefabs _tools = new GirlToolPrefabs();

        private IConfigGirls _configGirls;
        private Girls _girl;
        private bool _isPaused;
        private bool _isWalking;
        private bool _isStoppedForIdle;
        private float _roamIdleTimer;
        private bool _isNewLevelClicked;
        private bool _isGiftClicked;

        public ChangableProperty<int> CurrentStep => _mover.CurrentStep;
        public Vector3 Position => transform.position;
        public bool IsMoveComplete => _mover.FinishedMoving;
        /// <summary>
        /// Started is true in the frame the route ends; goes is true in the frames after it until
        /// ReachDestination.
        /// </summary>
        public bool IsFinalActionStarted => _mover.IsFinalAction.IsChanged && _mover.IsFinalAction.Value;
        public bool IsFinalActionGoes => !_mover.IsFinalAction.IsChanged && _mover.IsFinalAction.Value;
        public bool IsFinalRotationCompleted => !_mover.IsFinalRotationOn;
        public bool IsRoamIdleCall { get; private set; }
        public bool IsRoamIdleCallOver { get; private set; }
        public bool IsNewLevelClicked => _isNewLevelClicked;
        public bool IsGiftClicked => _isGiftClicked;

        private void Awake()
        {
            foreach (var bubble in _bubbles)
            {
                bubble.BubbleView.BubbleType = bubble.BubbleType;
                bubble.BubbleView.SetShow(false);
            }
        }

        public void Init(IConfigGirls configGirls)
        {
            _configGirls = configGirls;
            _mover.Init(configGirls);
        }

        public void SetGirl(Girls girl)
        {
            _girl = girl;
        }

        public void DoUpdate()
        {
            // Bubble clicks are taken once per frame here, so the controller reads them in its late
            // update of the same frame.
            _isNewLevelClicked = TakeBubbleClick(GirlBubbleTypes.LevelUpBubble);
            _isGiftClicked = TakeBubbleClick(GirlBubbleTypes.GiftBubble);

            _mover.DoUpdate();
            _animator.DoUpdate();
            UpdateBubbles();

            if (_mover.IsFinalAction.Value)
                _isWalking = false;

            UpdateRoamIdle();
        }

        public void DoLateUpdate()
        {
            _mover.DoLateUpdate();
            _animator.DoLateUpdate();

            foreach (var bubble in _bubbles)
                bubble.BubbleView.DoLateUpdate();

            // The controller read the click in its late update before this.
            Reset();
        }

        public void MoveTo(WayPoint[] wayPoints)
        {
            _mover.MoveTo(wayPoints);
            _isWalking = wayPoints != null && wayPoints.Any(x => x != null);
        }

        public void UpdateWayPoints(WayPoint[] wayPoints)
        {
            _mover.UpdateWayPoints(wayPoints);
        }

        public void ReachDestination()
        {
            _isWalking = false;
            _mover.ReachDestination();
        }

        public void ReachWayPointStep()
        {
            _mover.ReachWayPointStep();
        }

        public void SwitchToLastWayPoint()
        {
            _mover.SwitchToLastWaypoint();
        }

        public void UpdateAreaMask(int mask)
        {
            _mover.UpdateAreaMask(mask);
        }

        public void SetEndAction(GirlWayPointActions action)
        {
            _mover.SetEndAction(action);
        }

        public void Rotate180()
        {
            transform.rotation = transform.rotation * Quaternion.Euler(0f, 180f, 0f);
        }

        public void Pause(bool isPaused)
        {
            _isPaused = isPaused;
            _mover.Pause(isPaused);
            _animator.Pause(isPaused);
        }

        /// <summary>
        /// Ends an idle call and restarts its period; the walk goes on if the call stopped it.
        /// </summary>
        public void ResetIdle()
        {
            IsRoamIdleCall = false;
            IsRoamIdleCallOver = false;
            _roamIdleTimer = 0f;

            if (!_isStoppedForIdle)
                return;

            _isStoppedForIdle = false;
            _mover.RunAgent(true);
        }

        public void SetAnimationTrigger(GirlAnimationStates state)
        {
            _animator.SetTrigger(state);
        }

        public void ResetAnimationTrigger(GirlAnimationStates state)
        {
            _animator.ResetTrigger(state);
        }

        /// <summary>
        /// True while the state neither plays nor is being transitioned to.
        /// </summary>
        public bool IsAnimationNotTriggered(GirlAnimationStates state)
        {
            return GetStateNames(state).All(x => !_animator.IsCurrentState(x) && !_animator.IsNextState(x));
        }

        /// <summary>
        /// Idle loops, so it counts as finished at the end of each cycle; the other states count as
        /// finished in the frame after they were left.
        /// </summary>
        public bool IsStateFinished(GirlAnimationStates state)
        {
            if (state == GirlAnimationStates.Idle)
                return GetStateNames(state).Any(x => _animator.IsStateCycleComplete(x));

            return _animator.IsStateFinished(state.ToString());
        }

        /// <summary>
        /// Tools are made from the config's prefab on first use and then only shown or hidden.
        /// </summary>
        public void SetTool(GirlTools tool, bool isOn)
        {
            var instance = _tools.GetTool(tool, _girl);

            if (instance == null)
            {
                if (!isOn)
                    return;

                var prefab = _configGirls.GetTool(tool, _girl);
                if (prefab == null)
                    return;

                instance = Instantiate(prefab, _toolsRoot);
                _tools.SetTool(tool, _girl, instance);
            }

            instance.SetActive(isOn);
        }

        public void ShowNewLevelBubble(bool show)
        {
            SetBubbleActive(GirlBubbleTypes.LevelUpBubble, show);
        }

        public void ShowGiftBubble(bool show)
        {
            SetBubbleActive(GirlBubbleTypes.GiftBubble, show);
        }

        public void SetDress(ClothesTypes dress, SkinInfo skinInfo)
        {
            _skinView.SetDress(dress, skinInfo);
        }

        public void SetHair(ClothesTypes hair, SkinInfo skinInfo)
        {
            _skinView.SetHair(hair, skinInfo);
        }

        /// <summary>
        /// While walking, every RoamIdleCallPeriod seconds the girl stops and calls for an idle;
        /// the call is over once the idle state plays.
        /// </summary>
        private void UpdateRoamIdle()
        {
            if (IsRoamIdleCall && GetStateNames(GirlAnimationStates.Idle).Any(x => _animator.IsCurrentState(x)))
            {
                IsRoamIdleCall = false;
                IsRoamIdleCallOver = true;
            }

            if (_isPaused || !_isWalking || IsRoamIdleCall || IsRoamIdleCallOver || _configGirls.RoamIdleCallPeriod <= 0f)
                return;

            _roamIdleTimer += UnityEngine.Time.deltaTime;
            if (_roamIdleTimer < _configGirls.RoamIdleCallPeriod)
                return;

            IsRoamIdleCall = true;
            _isStoppedForIdle = true;
            _mover.RunAgent(false);
        }

        private void UpdateBubbles()
        {
            // One bubble at a time: the ones no longer wanted go first, then a waiting one shows.
            foreach (var bubble in _bubbles.Where(x => x.BubbleView.IsNeedTurnOff))
                bubble.BubbleView.Toggle();

            if (!_bubbles.Any(x => x.BubbleView.IsShowing))
            {
                var next = _bubbles.FirstOrDefault(x => x.BubbleView.IsNeedTurnOn);
                if (next != null)
                    next.BubbleView.Toggle();
            }

            foreach (var bubble in _bubbles)
                bubble.BubbleView.DoUpdate();
        }

        private void SetBubbleActive(GirlBubbleTypes type, bool isActive)
        {
            foreach (var bubble in _bubbles.Where(x => x.BubbleType == type))
                bubble.BubbleView.IsActive = isActive;
        }

        private bool TakeBubbleClick(GirlBubbleTypes type)
        {
            var isClicked = false;
            foreach (var bubble in _bubbles.Where(x => x.BubbleType == type))
            {
                isClicked |= bubble.BubbleView.IsClicked && bubble.BubbleView.IsShowing;
                bubble.BubbleView.Reset();
            }

            return isClicked;
        }

        /// <summary>
        /// The idle clip plays as Idle1 or Idle2; other states carry their trigger's name.
        /// </summary>
        private static IEnumerable<string> GetStateNames(GirlAnimationStates state)
        {
            yield return state.ToString();

            if (state != GirlAnimationStates.Idle)
                yield break;

            yield return GirlAnimator.Idle1;
            yield return GirlAnimator.Idle2;
        }
    }
}
