/*
 * Drives a cat's Animator by pulsing one bool flag per movement state. The Set*Mode methods only
 * record the requested state. DoUpdate raises that state's flag once the base layer is out of
 * transition, and DoLateUpdate in the same frame lowers it again. Flag names come from the
 * dictionary, and a state without an entry is logged and skipped.
 */
using System.Collections.Generic;
using DRARITEC.Generic.Extensions;
using PatrolCafe.Cafe.Guests;
using UnityEngine;

namespace PatrolCafe.Cafe.PlotCharacters
{
    public class CharacterCatAnimator : BaseAnimator
    {
        /// <summary>
        /// Maps each state to its Animator bool. A state with no entry here, None included, cannot
        /// be applied.
        /// </summary>
        private readonly Dictionary<CharacterCatAnimationStates, string> _animationStates =
            new Dictionary<CharacterCatAnimationStates, string>()
            {
                {CharacterCatAnimationStates.Idle, "Idle"},
                {CharacterCatAnimationStates.Crawl, "Crawl"},
                {CharacterCatAnimationStates.Run, "Run"},
                {CharacterCatAnimationStates.Walk, "Walk"},
            };

        private CharacterCatAnimationStates _newState;
        private CharacterCatAnimationStates _lastState;

        /// <summary>
        /// _isChanged marks a request that has not been applied yet; _isAnimationSet marks a flag
        /// raised this frame that DoLateUpdate still has to lower.
        /// </summary>
        private bool _isChanged;
        private bool _isAnimationSet;

        public override void DoUpdate()
        {
            base.DoUpdate();
            if (_newState == CharacterCatAnimationStates.None)
            { return; }
                
            // While layer 0 is mid-transition the request stays pending and is retried on the next
            // DoUpdate. If several Set*Mode calls arrive before then, only the last one is
            // applied.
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
            if (_lastState == CharacterCatAnimationStates.None)
            { return; }
            if (!_isAnimationSet)
            {
                return;
            }

            // Lowering the flag right after it was raised makes it work as a one-frame pulse
            // rather than a held state.
            SetAnimationState(_lastState, false);
            _isAnimationSet = false;
        }
        
        public void SetIdleMode()
        {
            _isChanged = true;

            _newState = CharacterCatAnimationStates.Idle;
        }

        public void SetCrawlMode()
        {
            _isChanged = true;
            _newState = CharacterCatAnimationStates.Crawl;
        }
        
        public void SetRunMode()
        {
            _isChanged = true;
            _newState = CharacterCatAnimationStates.Run;
        }
        
        public void SetWalkMode()
        {
            _isChanged = true;

            _newState = CharacterCatAnimationStates.Walk;
        }
        
        private void SetAnimationState(CharacterCatAnimationStates state, bool condition)
        {
            var flagName = ResolveFlagName(state);
            if (flagName.IsEmpty())
            {
                return;
            }

            Animator.SetBool(flagName, condition);
        }

         private string ResolveFlagName(CharacterCatAnimationStates state)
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
