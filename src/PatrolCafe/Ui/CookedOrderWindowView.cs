/*
 * Exposes the give-order button's click flag and world position. The listener raises the flag and
 * DoUpdate clears it, so it stays true from a click until the next DoUpdate.
 */
#region Usings

using UnityEngine;
using UnityEngine.UI;

#endregion

namespace PatrolCafe.Ui
{
    public class CookedOrderWindowView : BaseWindowView
    {
        #region Fields
		
        [SerializeField]
        private Button _giveOrderButton;
        #endregion

        #region Properties

        public bool GiveOrderButtonIsClicked { get; private set; }
        
        public Vector3 GiveOrderButtonPosition { get { return _giveOrderButton.transform.position; } }

        #endregion

        #region Methods Unity

        protected override void Awake()
        {
            base.Awake();
			_giveOrderButton.onClick.AddListener(SetButtonClickedBoolTrue);
        }

        #endregion

        #region Methods

		/// <summary>
        /// Вызывается на нажатии кнопки взять заказ
        /// </summary>
        private void SetButtonClickedBoolTrue()
        {
            GiveOrderButtonIsClicked = true;
            
        }
		
		public override void DoUpdate()
		{
			base.DoUpdate();
			// Clears the click raised by SetButtonClickedBoolTrue; the controller copies the flag
			// to the model in its late update.
			GiveOrderButtonIsClicked = false;
		}

        #endregion
    }
}
