/*
 * Animator state behaviour that shows or hides a girl's tool at chosen frames of its state. On
 * entry it looks up the IGirlView above the animator the first time and clears its flags. On each
 * update it turns the frame numbers into fractions of _frames and compares them with the state's
 * normalized time. Each switch fires at most once per entry.
 */
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Animation
{
    public class SetGirlTools : StateMachineBehaviour
    {
        [SerializeField] private GirlTools _tool;
        [SerializeField] private int _frames;
        [SerializeField] private int _inFrame;
        [SerializeField] private int _outFrame;
        [SerializeField] private bool _needIn;
        [SerializeField] private bool _needOut;
        private IGirlView _view;

        private bool _setIn;
        private bool _setOut;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            if (_view == null) _view = animator.transform.GetComponentInParent<IGirlView>();
            _setIn = false;
            _setOut = false;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateUpdate(animator, stateInfo, layerIndex);
            var normalizedTime = stateInfo.normalizedTime;

            // With _frames 30 and _outFrame 24 the tool is hidden once normalized time reaches
            // 0.8; a _frames of 0 makes the ratio infinity or NaN, so the check never passes.
            var normalizedOutFrame = _outFrame / (float)_frames;
            if (_needOut && !_setOut && normalizedTime >= normalizedOutFrame)
            {
                _view.SetTool(_tool, false);
                _setOut = true;
                // Returning here means the show check waits at least until the next update.
                return;
            }
            if (!_needIn || _setIn) return;
            var normalizedInFrame = _inFrame / (float)_frames;
            if (!(normalizedTime >= normalizedInFrame)) return;

            _view.SetTool(_tool, true);
            _setIn = true;
        }
    }
}
