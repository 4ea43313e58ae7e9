/*
 * Shows an integer in a Text and animates changes to it. Init shows a number at once. SetValue
 * starts a linear count from the value on screen to a new target over _animationDuration seconds,
 * timed by the injected time provider. DoUpdate steps the count only while an animation runs, and
 * it also drives the linked animation view. SetTimeProvider must be called before SetValue, which
 * reads the provider's clock.
 */
#region Usings

using System;
using PatrolCafe.Time;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace PatrolCafe.Ui
{
	public class CafeHudResourceView : DRARITEC.MVC.BaseViewMonoBehaviour
	{
		#region Fields

		[SerializeField]
		private Text _textView;

		[SerializeField]
		private float _animationDuration = 1f;

		[SerializeField]
		private CafeHudResourceAnimationView _viewAnimation;

		/// <summary>
		/// Start time of the current count, taken from the time provider.
		/// </summary>
		private DateTime _animationStartTime;
		private ITimeProvider _timeProvider;

		/// <summary>
		/// Value the current animation starts from.
		/// </summary>
		private int _currentCount;
		private int _targetCount;

		/// <summary>
		/// Value currently written to the text.
		/// </summary>
		private int _showCount;

		private bool _isWorking;

		#endregion

		#region Properties

		/// <summary>
		/// Returns the target, not the shown value, so a caller comparing this with its own value
		/// sees a match right after SetValue and does not restart the animation each frame.
		/// </summary>
		public int Value { get { return _targetCount; } }

		#endregion

		#region Methods Unity

		public override void DoUpdate()
		{
			base.DoUpdate();

			if (!_isWorking)
			{
				return;
			}

			_viewAnimation.DoUpdate();

			UpdateCounterAnimation();
		}

		public override void DoLateUpdate()
		{
			base.DoLateUpdate();
			_viewAnimation.DoLateUpdate();
		}

		#endregion

		#region Methods

		public void Init(int count)
		{
			_showCount = count;
			_targetCount = count;

			UpdateView();
		}

		public void SetValue(int count)
		{
			_animationStartTime = _timeProvider.Now;

			// Starts from the shown value, so a new target set mid-animation goes on from what is
			// on screen: counting 0 to 100 and showing 50, SetValue(200) counts 50 to 200.
			_currentCount = _showCount;
			_targetCount = count;
			_isWorking = true;

			if (_viewAnimation == null)
			{
				Debug.LogError("Can't start animation! Animation view isn't set!");
			}
			else
			{
				_viewAnimation.StartAnimating(_animationDuration);
			}
		}

		public void SetTimeProvider(ITimeProvider timeProvider)
		{
			_timeProvider = timeProvider;
			_viewAnimation.TimeProvider = timeProvider;
		}

		private void UpdateCounterAnimation()
		{
			// Elapsed seconds over duration, clamped to 0..1. With duration 1, 0.5 s elapsed and
			// 10 to 13, Lerp gives 11.5 and the int cast truncates it to 11.
			float t = Mathf.Clamp01((float)_timeProvider.Now.Subtract(_animationStartTime).TotalSeconds / _animationDuration);
			_showCount = (int)Mathf.Lerp(_currentCount, _targetCount, t);

			// t reaches exactly 1 only through the clamp, so the animation ends once elapsed time
			// reaches the duration, and the last step shows the exact target.
			if (t == 1)
			{
				_currentCount = _targetCount;
				_isWorking = false;
			}

			UpdateView();
		}

		private void UpdateView()
		{
			if (_textView == null)
			{
				Debug.LogError("Trying to assign value to uninitialized Text object!");
				return;
			}

			_textView.text = _showCount.ToString();
		}

		#endregion
	}
}
