/*
 * Animator state behaviour that waits a random delay after each entry into its state, then cuts to
 * the Blink state once.
 */
using UnityEngine;

public class LoopBlinkWithDelay : StateMachineBehaviour
{
    private const string BlinkState = "Blink";
    private const string BlinkIdleState = "BlinkIdle";
    [SerializeField]
    private float _minDelayTime = 4;
    [SerializeField]
    private float _maxDelayTime = 8;
    private float _timeForNextBlink;
    private bool _isBlinked = false;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // For example, entering at 10 s with bounds 4 and 8 makes the blink fire somewhere between
        // 14 s and 18 s.
        _timeForNextBlink = Time.time + Random.Range(_minDelayTime, _maxDelayTime);
        _isBlinked = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_isBlinked)
            return;
        if(Time.time>_timeForNextBlink)
        {
            // The flag stops the crossfade from repeating on later updates; it is cleared only on
            // the next state entry.
            _isBlinked = true;
            animator.CrossFade(BlinkState, 0);
        }
    }
}
