/*
 * Wraps a Unity Animator and keeps snapshots of its base layer (layer 0) from the last two late
 * updates. Callers can then ask which state is playing and whether a state was just entered or
 * just left. Results are only current after DoLateUpdate has run for the frame.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public abstract class BaseAnimator : MonoBehaviour, IView
    {
        [SerializeField]
        private Animator _animator;

        private AnimatorStateInfo _previousStateInfo;
        
        protected BaseAnimator()
        {
        }

        protected Animator Animator => _animator;

        protected AnimatorStateInfo CurrentStateInfo { get; private set; }

        public virtual void DoUpdate()
        {
        }

        public virtual void DoLateUpdate()
        {
            // The previous snapshot must be saved before the current one is overwritten. If these
            // two lines were swapped, both snapshots would match and IsStateStarted and
            // IsStateFinished would never return true.
            _previousStateInfo = CurrentStateInfo;
            CurrentStateInfo = Animator.GetCurrentAnimatorStateInfo(0);
        }

        public void SetDefaultState()
        {
            // Resets every bool parameter to false; triggers, floats and ints keep their values.
            foreach (var parameter in Animator.parameters)
            { 
                if (parameter.type == AnimatorControllerParameterType.Bool)
                    Animator.SetBool(parameter.name, false);
            }
        }

        public bool IsCurrentState(string stateName)
        {
            return CurrentStateInfo.IsName(stateName);
        }

        public bool IsStateStarted(string stateName)
        {
            return !_previousStateInfo.IsName(stateName) && CurrentStateInfo.IsName(stateName);
        }

        public bool IsStateFinished(string stateName)
        {
            return _previousStateInfo.IsName(stateName) && !CurrentStateInfo.IsName(stateName);
        }
    }
}
