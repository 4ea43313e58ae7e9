/*
 * Base for a machine's progress bar view: it holds a serialized slider, particle system, fill
 * curve and time indicator, and sets an abstract contract for setting target progress, toggling
 * emission and updating the displayed value over time.
 */
using System;
using DRARITEC.MVC;
using PatrolCafe.Time;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Vector3 = UnityEngine.Vector3;

namespace PatrolCafe.Machines
{
    public abstract class BaseMachineProgressView : BaseViewMonoBehaviour
    {
        [SerializeField] protected Slider _progressBarIndicator;
        [SerializeField] protected ParticleSystem _progressBarParticleSystem;
        [SerializeField] protected AnimationCurve _animationCurve;
        [SerializeField] protected float _fillingTime = 1f;

        [SerializeField] protected RectTransform _timeIndicatorRectTransform;

        [SerializeField]
        protected RectTransform _projectileRectTransform;

        protected DateTime _fillStartTime;

        /// <summary>
        /// Centre of the projectile rect in world space, the mean of its four world corners;
        /// corners (0,0,0), (2,0,0), (2,2,0) and (0,2,0) give (1,1,0).
        /// </summary>
        public Vector3 IndicatorPosition
        {
            get
            {
                var corners = new Vector3[4];
                _projectileRectTransform.GetWorldCorners(corners);
                return corners.Aggregate((l, r) => l + r) / 4;
            }
        }

        public abstract bool IsEmit { get; protected set; }
        public abstract float Progress { get; protected set; }
        public abstract float TargetProgress { get; protected set; }
        public abstract ITimeProvider TimeProvider { get; set; }

        public abstract void SetProgress(float progress);

        public abstract void SetIsEmit(bool isEmit);
        protected abstract void UpdateProgress();
    }
}
