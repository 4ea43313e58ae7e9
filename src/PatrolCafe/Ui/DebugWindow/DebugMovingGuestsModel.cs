/*
 * Progress part holding one debug flag for moving guests immediately. The setter raises IsChanged
 * on every call, even when the value does not change.
 */
using PatrolCafe.PlayerProgress;
using UnityEngine;

namespace PatrolCafe.Ui.DebugWindow
{
    public class DebugMovingGuestsModel : BaseProgressPart
    {
        [SerializeField]
        private bool _isMovingImmediately;

        public bool IsMovingImmediately => _isMovingImmediately;

        public void SetIsMovingImmediately(bool isMovingImmediately)
        {
            _isMovingImmediately = isMovingImmediately;
            IsChanged = true;
        }
    }
}
