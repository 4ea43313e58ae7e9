/*
 * A window model whose back-button behaviour is set from outside. Each setter stores a flag that
 * the matching override returns, and both flags start false until set.
 */
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public sealed class StandardWindowModel : BaseWindowModel
    {
        private bool _canBeClosedWithBack;
        private bool _isClosingWithBackBlocked;

        public override bool CanBeClosedWithBack => _canBeClosedWithBack;

        public override bool IsClosingWithBackBlocked => _isClosingWithBackBlocked;

        public void SetCanBeClosedWithBack(bool canBeClosedWithBack)
        {
            _canBeClosedWithBack = canBeClosedWithBack;
        }

        public void SetIsClosingWithBackBlocked(bool isClosingWithBackBlocked)
        {
            _isClosingWithBackBlocked = isClosingWithBackBlocked;
        }
    }
}
