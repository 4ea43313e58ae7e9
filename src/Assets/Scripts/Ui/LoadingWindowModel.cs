/*
 * Window model that closes itself once loading progress reaches the maximum, and never closes with
 * back.
 */
using PatrolCafe.Ui;

namespace Assets.Scripts.Ui
{
    public class LoadingWindowModel : BaseWindowModel
    {
        private bool _canBeClosedWithBack = false;
        private bool _isClosingWithBackBlocked = false;
        private float _maximumProgressValue = 1.0f;

        public float LoadingProgress { get; set; }

        public override bool CanBeClosedWithBack => _canBeClosedWithBack;
        public override bool IsClosingWithBackBlocked => _isClosingWithBackBlocked;

        public override void LateUpdate()
        {
            base.LateUpdate();

            // The equality test is exact: 0.999f never triggers a close, and only exactly 1.0f
            // does. The state check keeps Close from being called again on every frame while the
            // window is already closing.
            if (LoadingProgress == _maximumProgressValue && State != WindowStates.Closing)
            {
                Close();
            }
        }
    }
}
