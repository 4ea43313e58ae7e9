/*
 * Unity component for a guest's body. It owns the mover, the animator and an instantiated bubble
 * presenter, and forwards each frame to them in DoUpdate and DoLateUpdate. Awake records the spawn
 * pose, which MoveToStart uses as the end of the walk back, and the shadow projector's starting
 * far plane, which SwitchShadows restores; Init later supplies the far-plane maximum and tween
 * time. After the animator's late update it applies optional yaw turns when the sit-down animation
 * starts and when the stand-up animation ends. Route, bubble and animation calls from the
 * controller are passed on, with the chair route's last point offset first.
 */
using DG.Tweening;
using System.Linq;
using DRARITEC.Audio;
using PatrolCafe.Cafe.Tables;
using UnityEngine;
using UnityEngine.Serialization;

namespace PatrolCafe.Cafe.Guests
{
    public class GuestView : MonoBehaviour, IGuestView
    {
        [Header("Настройки персонажа под анимацию")]
        [SerializeField] private Transform _rightHand;
        [SerializeField] private Transform _leftHand;

        [Space(10)]
        [Header("Настройки гостя")]
        [SerializeField] private BaseViewMover _viewMover;
        [SerializeField] private GuestAnimator _guestAnimator;
        [FormerlySerializedAs("_orderShowerPrfb")]
        [SerializeField] private BaseBubblePresenter _prefabBubblePresenter;
        [SerializeField] private Transform _rootPlaceForOrderShow;
        [SerializeField] private Transform _focusForTutorialFader;
        [SerializeField] private Vector3 _movingToChairOffset;
        [SerializeField] private float _movingToChairOffsetAngle;
        [SerializeField] private float _onSitDownAngle;
        [SerializeField] private float _onStandedUpAngle;
        [SerializeField] private GuestPlacement[] _guestPlacements;
        [SerializeField] private EatingSetting[] _eatingSettings;
        [SerializeField] private Projector _shadow;
        private const DRARITEC.Audio.Sound HintAppearSound = DRARITEC.Audio.Sound.hint_appear_01;
        private BaseBubblePresenter _bubblePresenter;

        private Vector3 _positionStart;
        private Quaternion _rotationStart;
        private float _shadowMinFarClipPlane;
        /// <summary>
        /// Set by Init from the config; turning shadows off tweens the projector toward this far
        /// plane over _shadowSwitchTime seconds.
        /// </summary>
        private float _shadowMaxFarClipPlane;
        private float _shadowSwitchTime;
        private const string SitDownAnimationState = "Sit_down";
        private const string StandUpAnimationState = "Stand_up";
        private Tweener _shadowTweener;

        public Transform GuestTransform => transform;
        public Vector3 Position => transform.position;
        /// <summary>
        /// Set each frame by the controller while the cafe camera is active, and handed to the
        /// bubble presenter in DoUpdate.
        /// </summary>
        public Vector3 CameraPosition { get; set; }
        public bool IsMovingFinished => _viewMover.FinishedMoving;
        /// <summary>
        /// Reads the presenter created in Awake, so it is usable only after Awake has run.
        /// </summary>
        public bool IsBubbleClicked => _bubblePresenter.IsBubbleClicked;
        public GuestPlacement[] GuestPlacements => _guestPlacements;
        /// <summary>
        /// Falls back to the guest's own position when no tutorial focus transform is assigned.
        /// </summary>
        public Vector3 FocusPosition => _focusForTutorialFader != null ? _focusForTutorialFader.position : transform.position;
        
        private void Awake()
        {
            if (_shadow != null)
            {
                // The projector's far plane as set on the prefab counts as the shadows-on value.
                _shadowMinFarClipPlane = _shadow.farClipPlane;
            }

            // The spawn pose is captured before anything moves the guest; MoveToStart returns to
            // it.
            _positionStart = transform.position;
            _rotationStart = transform.rotation;
            InitShowOrder();
        }
    
        private void InitShowOrder()
        {
            _bubblePresenter = Instantiate(_prefabBubblePresenter, _rootPlaceForOrderShow);
        }

        public void Init(ConfigGuests config)
        {
            _shadowMaxFarClipPlane = config.ShadowProjectorFarPlaneMax;
            _shadowSwitchTime = config.ShadowSwitchTime;
        }

        public void DoUpdate()
        {
            // The mover updates first; the camera position then reaches the bubble presenter
            // before the presenter's own update, and the animator goes last.
            _viewMover.DoUpdate();
            _bubblePresenter.CameraPosition = CameraPosition;
            _bubblePresenter.DoUpdate();
            _guestAnimator.DoUpdate();
        }
    
        public void DoLateUpdate()
        {
            _viewMover.DoLateUpdate();
            _bubblePresenter.DoLateUpdate();
            _guestAnimator.DoLateUpdate();
            // The rotation checks run after the animator's late update, so they see this frame's
            // animation state.
            CheckSitDownAnimationStarted();
            CheckStandUpAnimationFinished();
        }

        /// <summary>
        /// Replaces the last entry of the given array in place with a point moved by the local
        /// offset and yawed by _movingToChairOffsetAngle, so the caller's array is changed. The
        /// array must not be empty.
        /// </summary>
        public void MoveToChair(Tables.WayPoint[] wayPoints)
        {
            var lastWay = wayPoints[wayPoints.Length - 1];
            var offsetPosition = GetOffsetPosition(lastWay, _movingToChairOffset);
            var offsetRotation = lastWay.Rotation.eulerAngles;
            var resultRotation = Quaternion.Euler(new Vector3(offsetRotation.x, offsetRotation.y + _movingToChairOffsetAngle, offsetRotation.z));
            wayPoints[wayPoints.Length - 1] = new Tables.WayPoint(offsetPosition, resultRotation);
            _viewMover.MoveTo(wayPoints);
        }

        public void ShowBubble(Sprite sprite)
        {
            // Chimes only as the bubble appears; the back-to-kitchen bubble is shown every frame.
            if (!_bubblePresenter.gameObject.activeSelf) HintAppearSound.Play();
            _bubblePresenter.ShowBubble(sprite);
        }
    
        public void HideBubble()
        {
            _bubblePresenter.HideBubble();
        }

        public void Destroy()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Walks the route back: the given waypoints in reverse order, then the spawn position
        /// facing away from the spawn yaw (e.g. a spawn yaw of 30 gives 210). AngleAxis about the
        /// up axis keeps only the yaw. With null waypoints the guest goes straight to the spawn
        /// point.
        /// </summary>
        public void MoveToStart(Tables.WayPoint[] waypoints)
        {
            var finalRotation = Quaternion.AngleAxis(_rotationStart.eulerAngles.y + 180, Vector3.up);
            var ways = waypoints != null ? waypoints.Reverse().ToList() : new System.Collections.Generic.List<Tables.WayPoint>(); 
            ways.Add(new Tables.WayPoint(_positionStart, finalRotation));
            _viewMover.MoveTo(ways.ToArray());
        }

        public void PlayAnimationEating(bool state)
        {
            _guestAnimator.SetEatingMode(state);
        }
    
        public void PlayAnimationSitDown(bool state)
        {
            _guestAnimator.SetSittingMode(state);
        }

        public bool IsStandUpComplete()
        {
            return _guestAnimator.IsStandUpAnimationComplete();
        }

        public bool IsSatDownComplete()
        {
            return _guestAnimator.IsSitDownAnimationComplete();
        }

        public bool IsAnimationStateName(string name)
        {
            return _guestAnimator.IsCurrentState(name);
        }

        public bool IsEatingAnimationFinished(string animationStateName)
        {
            return _guestAnimator.IsStateFinished(animationStateName);
        }

        public bool IsEatingAnimationStarted(string animationStateName)
        {
            return _guestAnimator.IsStateStarted(animationStateName);
        }

        public void SetEatingAnimationTrigger(string animationStateTrigger)
        {
            _guestAnimator.SetEatingTrigger(animationStateTrigger);
        }

        public Transform GetHandForRecipe(EatingAnimationTypes recipeType)
        {
            // The first setting matching the type wins. If none is found, an error is logged and
            // null is returned, and the controller passes that null to the table.
            var eatingSetting = _eatingSettings.FirstOrDefault(es => es.EatingAnimationType == recipeType);
            if (eatingSetting == null)
            {
                Debug.LogErrorFormat("Can't find eating setting for {0} for recipeType {1}", name, recipeType.ToString());
                return null;
            }

            return eatingSetting.IsLeftHand ? _leftHand : _rightHand;
        }

        public void SwitchShadows(bool isOn)
        {
            if (_shadow == null)
            {
                return;
            }
            // Any running tween is killed first, so two tweens never drive the far plane at once.
            KillShadowsTween();
            
            // Shadows on go back to the far plane recorded in Awake; shadows off go to the
            // configured maximum.
            var endValue = isOn ? _shadowMinFarClipPlane : _shadowMaxFarClipPlane;
            _shadowTweener = DOTween.To(() => _shadow.farClipPlane, x => _shadow.farClipPlane = x, endValue,
                _shadowSwitchTime);
        }

        private void KillShadowsTween()
        {
            // Nothing to kill when there is no tween or it is no longer active.
            if (_shadowTweener == null || !_shadowTweener.IsActive())
            {
                return;
            }
            _shadowTweener.Kill();
            _shadowTweener = null;
        }

        private void CheckSitDownAnimationStarted()
        {
            // A zero angle turns this off. Otherwise the angle is added to the current yaw on
            // every late update in which the animator reports the sit-down state as started.
            if (_onSitDownAngle == 0f)
            {
                return;
            }

            if (_guestAnimator.IsStateStarted(SitDownAnimationState))
            {
                var currentRotation = transform.rotation.eulerAngles;
                var resultRotation = Quaternion.Euler(new Vector3(
                    currentRotation.x, 
                    currentRotation.y + _onSitDownAngle, 
                    currentRotation.z
                ));
                transform.rotation = resultRotation;
            }
        }
        
        private void CheckStandUpAnimationFinished()
        {
            // Same rule as the sit-down turn, applied when the stand-up state finishes.
            if (_onStandedUpAngle == 0f)
            {
                return;
            }

            if (_guestAnimator.IsStateFinished(StandUpAnimationState))
            {
                var currentRotation = transform.rotation.eulerAngles;
                var resultRotation = Quaternion.Euler(new Vector3(
                    currentRotation.x, 
                    currentRotation.y +  _onStandedUpAngle,
                    currentRotation.z
                ));
                transform.rotation = resultRotation;
            }
        }
    
        private Vector3 GetOffsetPosition(Tables.WayPoint originalWaypoint, Vector3 localOffset)
        {
            // Only the offset's x and z are used. They are passed with the negated waypoint yaw to
            // CafeUtils.RotateVector2, and the result is added to the waypoint position, so the
            // height comes from the waypoint alone.
            Vector2 v2Original = new Vector2(localOffset.x, localOffset.z);
            Vector2 v2NewOffset = CafeUtils.RotateVector2(v2Original, -originalWaypoint.Rotation.eulerAngles.y);
            return new Vector3(v2NewOffset.x, 0, v2NewOffset.y) + originalWaypoint.Position;
        }
    }
}
