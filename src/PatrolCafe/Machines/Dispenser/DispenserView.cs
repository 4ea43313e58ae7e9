/*
 * Dispenser view that adds a check indicator: it stores the last correctness and visibility values
 * it was given and passes them on to the indicator.
 */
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
            IsIndicatorActive = isActive;
            _checkIndicator.SetIsActive(isActive);
        }

        public void SetIsCorrectIngredient(bool isCorrect)
        {
            IsCorrectIngredient = isCorrect;
            _checkIndicator.SetIsCorrectIndicator(isCorrect);
        }
    }
}
