/*
 * Shows one of two images, correct or incorrect, for the last dispensed ingredient, and toggles
 * the visibility of whichever image is current.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserCheckIndicator : MonoBehaviour
    {
        [SerializeField] private GameObject _correctIngredientImage;
        [SerializeField] private GameObject _incorrectIngredientImage;
        private GameObject _currentImage;

        public bool IsActive
        {
            get => _currentImage.activeSelf;
            private set => _currentImage.SetActive(value);
        }

        public bool IsCorrect { get; private set; }

        /// <summary>
        /// Switching images hides the previous one, but the new image keeps its existing active
        /// state until SetIsActive changes it. The early return applies only after an image has
        /// been chosen.
        /// </summary>
        public void SetIsCorrectIndicator(bool isCorrect)
        {
            if (IsCorrect == isCorrect && _currentImage != null)
            {
                return;
            }

            if (_currentImage)
            {
                _currentImage.SetActive(false);
            }
            IsCorrect = isCorrect;
            _currentImage = IsCorrect ? _correctIngredientImage : _incorrectIngredientImage;
        }

        /// <summary>
        /// Changes visibility only once SetIsCorrectIndicator has chosen an image.
        /// </summary>
        public void SetIsActive(bool isActive)
        {
            if (IsActive == isActive)
            {
                return;
            }

            if (_currentImage)
            {
                IsActive = isActive;
            }
        }
    }
}
