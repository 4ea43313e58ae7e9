/*
 * Plain state holder filled by its controller: the give-order click flag and button position. The
 * window cannot be closed with back.
 */
#region Usings

using UnityEngine;

#endregion

namespace PatrolCafe.Ui
{
    public class CookedOrderWindowModel : BaseWindowModel
    {
        #region Constructors

        public CookedOrderWindowModel()
        {
        }

        #endregion

        #region Properties Unity
		
        public override bool CanBeClosedWithBack { get { return false; } }

        public override bool IsClosingWithBackBlocked { get { return false; } }

        #endregion

        #region Properties

        public bool IsGiveOrderToGuestButtonClicked { get; set; }

        public Vector3 GiveOrderButtonPosition { get; set; }

        #endregion

    }
}
