/*
 * Runs a parental check in which a random target button must be held alone for longer than
 * Duration seconds. The first press moves the state from Idle to Waiting. Any held set other than
 * the target alone fails the check and closes the window. LateUpdate completes the check and
 * closes the window once the wait has passed.
 */
using System;
using DRARITEC.MVC;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class ParentalWindowModel : BaseWindowModel
	{
		private const float Duration = 2f;
		
		private readonly ITimeProvider _timeProvider;
		private DateTime _startedTime;

		public ParentalWindowModel(ITimeProvider timeProvider)
		{
			_timeProvider = timeProvider;
		}
		
		public override bool CanBeClosedWithBack => true;
		public override bool IsClosingWithBackBlocked => false;
		
		public int TargetIndex { get; private set; }
		public ParentalWindowStates ParentalState { get; private set; }
		public string DurationStr => Duration.ToString("N0");

		public void SetIndex(int maxIndex)
		{
			TargetIndex = UnityEngine.Random.Range(0, maxIndex);
			ParentalState = ParentalWindowStates.Idle;
		}

		public void SetButtonIndexes(int[] indexes)
		{
			switch (ParentalState)
			{
				case ParentalWindowStates.Failed:
				case ParentalWindowStates.Completed:
					return;
				case ParentalWindowStates.Idle:
					// While Idle, an empty set starts nothing; the first press records the start
					// time.
					if (indexes.Length == 0)
					{
						return;
					}
					
					_startedTime = _timeProvider.Now;
					ParentalState = ParentalWindowStates.Waiting;
					break;
			}

			// An empty set while Waiting also fails, so releasing the button early counts as a
			// failure.
			if (HasOnlyValidIndex(indexes) == false)
			{
				ParentalState = ParentalWindowStates.Failed;
				Close();
			}
		}

		public override void LateUpdate()
		{
			base.LateUpdate();
			
			CheckDuration();
		}

		private bool HasOnlyValidIndex(int[] indexes)
		{
			if (indexes.Length != 1)
			{
				return false;
			}

			var index = indexes[0];
			return index == TargetIndex;
		}

		private void CheckDuration()
		{
			if (ParentalState != ParentalWindowStates.Waiting)
			{
				return;
			}

			var now = _timeProvider.Now;
			var diff = now.Subtract(_startedTime);
			// For example, with a press at 10.0 s, completion comes at the first LateUpdate after
			// 12.0 s, because the comparison is strictly greater.
			if (diff.TotalSeconds > Duration)
			{
				ParentalState = ParentalWindowStates.Completed;
				Close();
			}
		}
	}
}
