/*
 * Wraps a Unity Animator for the mixer. It fires the triggers that start and stop the action,
 * restarts from the enter state, and reports whether layer 0 has reached the acting idle state.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Mixer {
	public class MixerAnimation {
		const string StartActionTriggerName = "StartAction";
		const string StopActionTriggerName = "StopAction";
		const string LeaveTriggerName = "Out";

		const string ActingStateName = "Mixer_action_idle";
		const string EnterStateName = "Mixer_in";

		const int ActingStateLayerIndex = 0;

		Animator _animator;

		public MixerAnimation(Animator animator) {
			_animator = animator;
		}

		/// <summary>
		/// True only while the current state on layer 0 is the acting idle state, so it reads false
		/// until the start animation has reached it.
		/// </summary>
		public bool IsStartAnimationEnded {
			get {
				return _animator.GetCurrentAnimatorStateInfo(ActingStateLayerIndex).IsName(ActingStateName);
			}
		}

		public void StartAction() {
			_animator.SetTrigger(StartActionTriggerName);
		}

		public void StopAction() {
			_animator.SetTrigger(StopActionTriggerName);
			_animator.SetTrigger(LeaveTriggerName);
		}

		public void Reset() {
			_animator.Play(EnterStateName);
		}
	}
}
