/*
 * Shows the award money and a multiplier badge. Each IncreaseModificator call steps the badge from
 * none to double to quadro, and DoReset hides the plate and both badges and clears that progress.
 */
using DRARITEC.Audio;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class AwardWindowMoneyPlate : MonoBehaviour
    {
        [SerializeField]
        private Text _moneyText;
    
        [Space]
        [SerializeField]
        private GameObject _modificatorDoubleImage;
        [SerializeField]
        private GameObject _modificatorQuadroImage;
        
        private bool _isDouble;
        private bool _isQuadro;
        
        public void ShowPlate()
        {
            gameObject.SetActive(true);
        }

        public void ShowMoney(int money)
        {
            _moneyText.text = money.ToString();
        }

        /// <summary>
        /// Once quadro is reached, further calls change nothing.
        /// </summary>
        public void IncreaseModificator()
        {
            if (!_isDouble)
            {
                _modificatorDoubleImage.SetActive(true);
                _isDouble = true;
            } else if (!_isQuadro)
            {
                // The double badge is hidden as quadro appears, so only one badge shows at a time.
                _modificatorDoubleImage.SetActive(false);
                _modificatorQuadroImage.SetActive(true);
                _isQuadro = true;
            }
        }

        public void DoReset()
        {
            gameObject.SetActive(false);
            _modificatorDoubleImage.SetActive(false);
            _modificatorQuadroImage.SetActive(false);
            _isDouble = false;
            _isQuadro = false;
        }
    }
}
