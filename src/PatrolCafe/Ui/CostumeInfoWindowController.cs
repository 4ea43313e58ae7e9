/*
 * The constructor fills the costume info view once from its model: unlock info, title, dress and
 * hair icons, the bonus text with its value, and the cost, shown with the purchased state and
 * whether the player can afford it.
 */
namespace PatrolCafe.Ui
{
	public class CostumeInfoWindowController : BaseWindowController<CostumeInfoWindowModel, CostumeInfoWindowView>
	{
        #region Constructors

        public CostumeInfoWindowController(CostumeInfoWindowModel model, CostumeInfoWindowView view) : base(model, view)
        {
            View.Init(Model.UnlockInfo);
            View.SetTitle(Model.DressName);
            View.SetIcons(Model.DressSprite, Model.HairSprite);
            View.SetBonusDescription(Model.BonusLocKey, Model.BonusValue);
            View.SetCost(Model.Cost, Model.UnlockInfo.IsPurchased, Model.IsEnoughMoney);
        }

        #endregion

    }
}
