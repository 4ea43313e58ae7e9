/*
 * Pulses the scale of an object a set number of times over a given duration. StartAnimating
 * records the start time. Each DoUpdate turns elapsed time into a position along the pulse curve,
 * scales the object's original scale by the curve value, and stops once the duration has passed.
 * TimeProvider must be set before starting.
 */
using System;
using DRARITEC.MVC;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class CafeHudResourceAnimationView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Transform _animatedObject;
        [SerializeField]
        private int _pulsingTimes;
        [SerializeField]
        private AnimationCurve _pulseAnimation;
        
        private DateTime _animationStartTime;
        private Vector3 _startScale;
        private bool _isAnimating;
        private float _animationTime;

        public ITimeProvider TimeProvider { get; set; }

        private void Awake()
        {
            _startScale = _animatedObject.localScale;
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            if (_isAnimating)
            {
                Animating();
            }
        }

        public void StartAnimating(float animationDuration)
        {
            if (_pulsingTimes <= 0)
            {
                Debug.LogError("PulsingTimes can't less or equal 0! Can't start animation.");
                return;
            }

            _animationStartTime = TimeProvider.Now;
            _animationTime = animationDuration;
            _isAnimating = true;
        }

        private void Animating()
        {
            float deltaTime = Mathf.Clamp01((float) TimeProvider.Now.Subtract(_animationStartTime).TotalSeconds / _animationTime);
            if (deltaTime == 1)
            {
                _isAnimating = false;
            }

            // Example: with a 2 s duration and 4 pulses, 0.75 s elapsed gives 0.375, which times 4
            // is 1.5, leaving 0.5 as the curve input. At the end, 1 becomes 4 and then 0, so the
            // last scale uses the curve's value at 0.
            deltaTime *= _pulsingTimes;
            deltaTime -= (float) Math.Truncate(deltaTime);
            
            _animatedObject.localScale = _startScale * _pulseAnimation.Evaluate(deltaTime);
        }
    }
}
