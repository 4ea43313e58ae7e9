/*
 * Walks a plot character along waypoints with a walk animation and switches to idle once the mover
 * has finished or is making its final turn. The animator is ticked in both DoUpdate and
 * DoLateUpdate so its flag pulses work.
 */
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Chars;
using UnityEngine;

namespace PatrolCafe.Cafe.PlotCharacters
{
    public class PlotCharacterView : CharacterView
    {
        [SerializeField]
        private PlotCharacterAnimator _animator;
        

        public override void DoUpdate()
        {
            base.DoUpdate();
            _animator.DoUpdate();
            // The idle request is made after the animator has run, so it takes effect on the next
            // frame.
            if (Mover.FinishedMoving || Mover.IsRotating)
            {
                ChangeStateToIdle();
            }
        }
        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            _animator.DoLateUpdate();
        }

        public override void Move(WayPoint[] waypoints)
        {
            base.Move(waypoints);
            
            ChangeStateToMove();
        }
        
        private void ChangeStateToIdle()
        {
            _animator.SetIdleMode();
        }

        private void ChangeStateToMove()
        {
            _animator.SetWalkMode();
        }
    }
}
