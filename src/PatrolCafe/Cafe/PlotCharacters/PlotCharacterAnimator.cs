/*
 * Uses the same pulse scheme as the cat animator, but with only Idle and Walk states. SetIdleMode
 * and SetWalkMode record a request, DoUpdate raises that state's bool once layer 0 is not in
 * transition, and DoLateUpdate lowers it again in the same frame.
 */
using System.Collections.Generic;
using DRARITEC.Generic.Extensions;
using PatrolCafe.Cafe.Guests;
using UnityEngine;

namespace PatrolCafe.Cafe.PlotCharacters
{
    public class PlotCharacterAnimator : BaseAnimator
    {
        private readonly Dictionary<PlotCharacterAnimationStates, string> _animationStates =
            new Dictionary<PlotCharacterAnimationStates, string>()
            {
                {PlotCharacterAnimationStates.Idle, "Idle"},
                {PlotCharacterAnimationStates.Walk, "Walk"},
            };

        private PlotCharacterAnimationStates _newState;
        private PlotCharacterAnimationStates _lastState;

        /// <summary>
        /// _isChanged marks a request that has not been applied; _isAnimationSet marks a flag
        /// raised this frame that still needs lowering.
        /// </summary>
        private bool _isChanged;
        private bool _isAnimationSet;

        public void SetIdleMode()
        {
            _isChanged = true;

            _newState = PlotCharacterAnimationStates.Idle;
        }

        public void SetWalkMode()
        {
            _isChanged = true;
            _newState = PlotCharacterAnimationStates.Walk;
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            if (_newState == PlotCharacterAnimationStates.None)
            { return; }
            
            // During a transition on layer 0 the request waits and is retried each frame. Repeated
            // requests before it is applied collapse to the last one.
            if (!_isChanged || Animator.IsInTransition(0))
            {
                return;
            }

            SetAnimationState(_newState, true);
            _isChanged = false;
            _isAnimationSet = true;
            _lastState = _newState;
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            if (_lastState == PlotCharacterAnimationStates.None)
            { return; }
            
            if (!_isAnimationSet)
            {
                return;
            }

            // Clearing the flag in the same frame means the Animator sees it as a one-frame pulse,
            // not a held state.
            SetAnimationState(_lastState, false);
            _isAnimationSet = false;
        }

        private void SetAnimationState(PlotCharacterAnimationStates state, bool condition)
        {
            var flagName = ResolveFlagName(state);
            if (flagName.IsEmpty())
            {
                return;
            }

            Animator.SetBool(flagName, condition);
        }

         private string ResolveFlagName(PlotCharacterAnimationStates state)
         {
             if (!_animationStates.ContainsKey(state))
             {
                 Debug.LogError($"Can't resolve {state} animation flag!");
                 return string.Empty;
             }

             return _animationStates[state];
         }
    }
}
