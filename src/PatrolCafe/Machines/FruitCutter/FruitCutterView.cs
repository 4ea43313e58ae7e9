/*
 * Unity view of the fruit cutter. It drives the Animator's "Working" bool and "Cut" trigger, moves
 * the laser, and exposes the laser and button positions. It turns button clicks and its public
 * scan and cut callbacks into events. The button's click listener is attached only while the laser
 * is turned on. After a rejected cut it waits WaitTimeout seconds and, if still active, turns the
 * laser back on.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Machines.FruitCutter
{
	[RequireComponent(typeof(Animator))]
	public class FruitCutterView : BaseMachineView
	{
		public event Action ScanStarted;
		public event Action ScanFinished;
		public event Action TryToStartCut;
		public event Action CutFinished;

		private const string WorkingParameterName = "Working";
		private const string CutParameterName = "Cut";
		private const string InactiveAnimationStateName = "FruitCutter_off";
		private const float WaitTimeout = 1f;

		[SerializeField]
		private FruitLaser _laser;

		private Button _button;
		private Animator _animator;

		/// <summary>
		/// A click counts only while animator layer 0 is in the off state, so clicks during the
		/// working animations are ignored.
		/// </summary>
		public override bool IsClicked
		{
			get
			{
				return base.IsClicked
					&& _animator.GetCurrentAnimatorStateInfo(0).IsName(InactiveAnimationStateName);
			}
		}

		public float LaserPosition { get { return _laser.Position; } }

		public Vector3 BtnPosition { get { return _button.transform.position; } }

		protected override void Awake()
		{
			_animator = GetComponent<Animator>();

			_button = GetComponentInChildren<Button>();
			if (_button == null)
			{
				Debug.LogError("Button not found", this);
			}
		}

		public void SetLaserSpeed(float speed)
		{
			_laser.SetSpeed(speed);
		}

		public void PlayStartAnimation()
		{
			_animator.SetBool(WorkingParameterName, true);
		}

		public void PlayStopAnimation()
		{
			_animator.SetBool(WorkingParameterName, false);
		}

		public void PlayCutAnimation()
		{
			_animator.SetTrigger(CutParameterName);
		}

		public void OnScanStarted()
		{
			Notify(ScanStarted);
		}

		public void OnScanFinished()
		{
			// Scan completion is reported only while the view is active.
			if (IsActive)
			{
				Notify(ScanFinished);
			}
		}

		public void OnCutFinished()
		{
			Notify(CutFinished);
		}

		public void PlayDeclineSoundAndContinue()
		{
			// Resumes after WaitTimeout (1 s) through ContinueAfterSec, which turns the laser back
			// on with its click listener.
			StartCoroutine(ContinueAfterSec(WaitTimeout));
		}

		public void TurnOnLaser()
		{
			_laser.StartMoving();
			// Each call adds one more listener, so pair it with TurnOffLaser or a single click
			// will raise TryToStartCut more than once.
			_button.onClick.AddListener(OnButtonClicked);
		}

		public void StopLaser()
		{
			_laser.Stop();
		}

		public void StartLaser()
		{
			// Unlike TurnOnLaser, this only resumes laser movement and leaves the button listener
			// untouched.
			_laser.StartMoving();
		}

		public void TurnOffLaser()
		{
			_laser.Stop();
			_button.onClick.RemoveListener(OnButtonClicked);
		}

		private IEnumerator ContinueAfterSec(float timeToWait)
		{
			yield return new WaitForSeconds(timeToWait);

			// Skips turning the laser on if the machine was deactivated during the wait.
			if (IsActive)
			{
				TurnOnLaser();
			}
		}

		private void OnButtonClicked()
		{
			Notify(TryToStartCut);
		}

		private void Notify(Action evnt)
		{
			if (evnt != null)
			{
				evnt();
			}
		}
	}
}
