/*
 * State holder for the drinks arm, filled by DrinksArmController; its Update and LateUpdate do
 * nothing. Input counts as blocked when it has been blocked explicitly or when the arm is
 * inactive.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Machines.Drinks
{
    public class DrinksArmModel : IModel
    {
        private bool _isActive;
        private bool _isInputBlocked;

        public float NormalizedPosition { get; private set; }
        public bool IsArmTweenComplete { get; private set; }

        /// <summary>
        /// An inactive arm always blocks input, whatever SetInputBlocked set.
        /// </summary>
        public bool IsInputBlocked => _isInputBlocked || !_isActive;

        public bool IsGoingBack { get; set; }

        public bool IsArmPressed { get; set; }

        public bool IsArmStopped { get; set; }

        public Vector3 PositionKnob { get; set; }

        #region IModel implementation

        public void Update()
        {
        }
        public void LateUpdate()
        {
        }

        #endregion

        public void SetRelativePosition(float relPosition)
        {
            NormalizedPosition = relPosition;
        }

        public void SetArmTweenComplete(bool isComplete)
        {
            IsArmTweenComplete = isComplete;
        }

        public void SetInputBlocked(bool isBlocked)
        {
            _isInputBlocked = isBlocked;
        }

        public void SetActive(bool isActive)
        {
            _isActive = isActive;

            if (!_isActive)
            {
                // Deactivating clears the explicit block, so after reactivation input is open
                // unless SetInputBlocked is called again.
                _isInputBlocked = false;
            }
        }
    }
}
