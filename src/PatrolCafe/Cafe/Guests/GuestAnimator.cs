/*
 * Adds named controls to the guest's animator: three bool modes (waiting, sitting, eating), firing
 * an eating trigger by name, and checks that the stand-up or sit-down state was left this frame.
 */
namespace PatrolCafe.Cafe.Guests
{
    public class GuestAnimator : BaseAnimator
    {
        public const string Waiting = "Waiting";
        public const string Sitting = "Sitting";   
        public const string Eating = "Eating";
        
        public const string StandUpState = "Stand_up";
        public const string SitDownState = "Sit_down";
        
        public GuestAnimator()
        {
        }

        public void SetWaitMode(bool state)
        {
            Animator.SetBool(Waiting, state);
        }

        public void SetSittingMode(bool state)
        {
            Animator.SetBool(Sitting, state);
        }

        public void SetEatingMode(bool state)
        {
            Animator.SetBool(Eating, state);
        }

        public void SetEatingTrigger(string eatingTrigger)
        {
            Animator.SetTrigger(eatingTrigger);
        }

        /// <summary>
        /// True only on the frame when Stand_up is exited, judged from the snapshots BaseAnimator
        /// takes in late update.
        /// </summary>
        public bool IsStandUpAnimationComplete()
        {
            return IsStateFinished(StandUpState);

        }

        public bool IsSitDownAnimationComplete()
        {
            return IsStateFinished(SitDownState);
        }
    }
}
