/*
 * Animates a progress bar from its current value toward a target set by SetProgress, interpolating
 * linearly over the base class's _fillingTime. While emitting, it also moves a projectile along
 * the bar and runs a particle system. DoUpdate animates only after SetProgress has armed it. It
 * disarms once the target is reached and at least FxDurationTime has passed since the fill
 * started.
 */
using DG.Tweening;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Machines
{
	public class StandardProgressView : BaseMachineProgressView
	{
		private const float FxDurationTime = 1f;
		
		private float _startProgress;
		private bool _isNeedUpdate;
		
		public override float Progress { get; protected set; }
		public override float TargetProgress { get; protected set; }
		public override ITimeProvider TimeProvider { get; set; }
		public override bool IsEmit { get; protected set; }

		public void Awake()
		{
			_progressBarIndicator.value = 0f;
		}

		public override void DoUpdate()
		{
			base.DoUpdate();

			if(_isNeedUpdate)
				UpdateProgress();
		}
		public override void SetProgress(float progress)
		{
			// The fill starts from the value currently shown, so a new target set mid-fill
			// continues from where the bar is.
			_startProgress = Progress;
			TargetProgress = progress;
			_fillStartTime = TimeProvider.Now;

			if(IsEmit)
			{
				if(!_progressBarParticleSystem.isPlaying)
					_progressBarParticleSystem.Play();
			}
			else
			{
				_progressBarParticleSystem.Stop();
			}

			_isNeedUpdate = true;
		}
		/// <summary>
		/// The new emit setting is only acted on by the next SetProgress or UpdateProgress call.
		/// </summary>
		public override void SetIsEmit(bool isEmit)
		{
			IsEmit = isEmit;
		}

		protected override void UpdateProgress()
		{
			// E.g. a 2s fill with 0.5s elapsed gives 0.25, so moving from 0.2 to 0.6 shows 0.3. A
			// zero or negative fill time jumps straight to the target.
			float lerp = _fillingTime <= 0f ? 1f : Mathf.Clamp01((float)TimeProvider.Now.Subtract(_fillStartTime).TotalSeconds / _fillingTime);
			Progress = Mathf.Lerp(_startProgress, TargetProgress, lerp);
			_progressBarIndicator.value = Progress * _progressBarIndicator.maxValue;

			if(IsEmit)
			{
				Vector2 anchoredPosition = _projectileRectTransform.anchoredPosition;
				// The projectile x is the negated bar width times the curve value at the current
				// progress.
				anchoredPosition.x = -_timeIndicatorRectTransform.rect.width * _animationCurve.Evaluate(Progress);
				_projectileRectTransform.anchoredPosition = anchoredPosition;
			}

			// Stays armed until the target is reached and FxDurationTime has elapsed since the
			// fill start.
			if(TargetProgress != Progress || _fillStartTime.AddSeconds(FxDurationTime).Subtract(TimeProvider.Now).TotalSeconds > 0.0)
				return;
			
			_isNeedUpdate = false;

			if(IsEmit)
			{
				_progressBarParticleSystem.Stop();
			}
		}
	}
}
