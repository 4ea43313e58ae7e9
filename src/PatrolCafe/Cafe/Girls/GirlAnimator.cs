/*
 * Thin wrapper over the base animator for girls. Triggers are named by GirlAnimationStates values,
 * and layer-0 next-state info is cached on each DoUpdate. Cycle completion is tested on the
 * current state, and pausing sets playback speed to zero.
 */
using PatrolCafe.Cafe.Guests;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlAnimator : BaseAnimator
    {
        private const float Eps = 0.01f;
        public const string Idle1 = "Idle1";
        public const string Idle2 = "Idle2";
        public const string KeyIdle = "KeyIdle";

        private AnimatorStateInfo _nextStateInfo;

        public GirlAnimator() : base()
        {
        }

        public void SetTrigger(GirlAnimationStates state)
        {
            // The Animator trigger parameter must be spelled exactly like the enum member.
            Animator.SetTrigger(state.ToString());
        }

        public void ResetTrigger(GirlAnimationStates state)
        {
            Animator.ResetTrigger(state.ToString());
        }

        public void DoUpdate()
        {
            base.DoUpdate();
            _nextStateInfo = Animator.GetNextAnimatorStateInfo(0);
        }

        public bool IsNextState(string stateName)
        {
            return _nextStateInfo.IsName(stateName);
        }

        public bool IsStateCycleComplete(string stateName)
        {
            // A state counts as finished at normalizedTime 0.99 or later, so 0.995 passes and 0.98
            // does not.
            return CurrentStateInfo.IsName(stateName) && CurrentStateInfo.normalizedTime >= 1f - Eps;
        }

        public void Pause(bool isPaused)
        {
            float speed = isPaused ? 0f : 1f;
            Animator.speed = speed;
        }
    }
}
