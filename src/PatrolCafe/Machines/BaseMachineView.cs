/*
 * Unity-side body of a machine. It exposes the transform's position and scale, scale presets
 * derived from serialized multipliers, click state from a clickable child, and progress read from
 * an optional progress view. Each update is passed on to the progress view, and each late update
 * clears the clickable so a click counts for one frame.
 */
using DRARITEC.MVC;
using PatrolCafe.Input;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Machines
{
    public class BaseMachineView : BaseViewMonoBehaviour
    {
        [SerializeField] private ClickableMonoBehaviour _clickable;

        [SerializeField] private BaseMachineProgressView _progressView;

        [SerializeField] private float _kitchenScaleMultiplier = 1.0f;
        [SerializeField] private float _kitchenScaleMultiplierAtCenter = 1.0f;

        public Vector3 Position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Vector3 ProgressProjectilesPosition => _progressView.IndicatorPosition;

        public Vector3 Scale
        {
            get => transform.localScale;
            set => transform.localScale = value;
        }

        public ITimeProvider TimeProvider { get; set; }
        public bool IsActive { get; protected set; }

        /// <summary>
        /// Both presets scale the current localScale, so reading them after Scale changes gives a
        /// different result; with localScale (2,2,2) and a multiplier of 0.5, StartScale is
        /// (1,1,1).
        /// </summary>
        public Vector3 StartScale => transform.localScale * _kitchenScaleMultiplier;

        public Vector3 ScaleAtCenter => transform.localScale * _kitchenScaleMultiplierAtCenter;

        public virtual bool IsClicked => _clickable.IsClicked;

        /// <summary>
        /// Turns click detection on or off by enabling or disabling the clickable's game object;
        /// there is no getter.
        /// </summary>
        public bool CanBeClicked { set => _clickable.gameObject.SetActive(value); }

        /// <summary>
        /// Reports the progress view's displayed value, or 0 when no progress view is assigned.
        /// </summary>
        public float Progress =>
            _progressView != null ? _progressView.Progress : 0f;

        /// <summary>
        /// Hands TimeProvider to the progress view as it stands when Awake runs; later assignments
        /// to the property are not forwarded.
        /// </summary>
        protected virtual void Awake()
        {
            if (_progressView == null)
            {
                Debug.LogWarning("MachineProgressView is missing!", this);
                return;
            }

            _progressView.TimeProvider = TimeProvider;
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            if (_progressView != null)
            {
                _progressView.DoUpdate();
            }
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            _clickable.Reset();
        }

        public virtual void DoReset()
        {

        }

        /// <summary>
        /// Forwards only values that differ from the progress view's current target, so repeated
        /// calls with the same progress do not call SetProgress again.
        /// </summary>
        public virtual void SetProgress(float progress)
        {
            if (_progressView != null && _progressView.TargetProgress != progress)
            {
                _progressView.SetProgress(progress);
            }
        }

        /// <summary>
        /// Particle emission on the progress bar follows the active flag.
        /// </summary>
        public virtual void SetIsActive(bool isActive)
        {
            IsActive = isActive;

            if (_progressView != null)
            {
                _progressView.SetIsEmit(IsActive);
            }

        }
    }
}
