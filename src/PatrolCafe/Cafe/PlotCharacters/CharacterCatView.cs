/*
 * Moves a cat character along waypoints and keeps its animation matched to the mover. Each move
 * chooses a speed and a matching animation. In every frame where the mover has finished or is
 * turning to its final facing, the view asks for idle.
 */
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Chars;
using UnityEngine;

namespace PatrolCafe.Cafe.PlotCharacters
{
    public class CharacterCatView : CharacterView
    {
        [SerializeField]
        private CharacterCatAnimator _animator;
        [SerializeField]
        private float _crawlSpeed;
        [SerializeField]
        private float _walkSpeed;
        [SerializeField]
        private float _runSpeed;
        
        private bool _isAlreadyCrawl;
        
        public override void DoUpdate()
        {
            base.DoUpdate();
            // The animator runs before the idle check, so an idle request made below is applied on
            // the next frame.
            _animator.DoUpdate();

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
        
        public override void Move(WayPoint[] wayPoints)
        { 
            Mover.MoveTo(wayPoints);
            ChangeStateToMove();
        }

        private void ChangeStateToIdle()
        {
            _animator.SetIdleMode();
        }

        /// <summary>
        /// Kot always walks. Any other character crawls on its first move and runs on every later
        /// one, because _isAlreadyCrawl is never cleared in this class.
        /// </summary>
        private void ChangeStateToMove()
        {
            if (Character == Characters.Kot)
            {
                Mover.SetSpeed(_walkSpeed);
                _animator.SetWalkMode();
            }
            else
            {
                if (_isAlreadyCrawl)
                {
                    Mover.SetSpeed(_runSpeed);
                    _animator.SetRunMode();
                }
                else
                {
                    Mover.SetSpeed(_crawlSpeed);
                    _isAlreadyCrawl = true;
                    _animator.SetCrawlMode();
                }
            }
        }
    }
}
