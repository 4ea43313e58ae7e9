using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserView : BaseMachineView
    {
        [SerializeField] private DispenserCheckIndicator _checkIndicator;

        public bool IsIndicatorActive { get; private set; }
        public bool IsCorrectIngredient { get; private set; }

        public void SetIsIndicatorActive(bool isActive)
        {
            _checkIndicator.SetIsActive(isActive);
        }

        public void SetIsCorrectIngredient(bool isCorrect)
        {
            _checkIndicator.SetIsCorrectIndicator(isCorrect);
        }
    }
}
