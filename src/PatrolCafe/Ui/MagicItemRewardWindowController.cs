/*
 * Reward window controller that passes the item's icon and localization key to the view once, at
 * construction, and adds no per-frame logic.
 */
namespace PatrolCafe.Ui
{
    public class MagicItemRewardWindowController : BaseWindowController<MagicItemRewardWindowModel, MagicItemRewardWindowView>
    {
        public MagicItemRewardWindowController(MagicItemRewardWindowModel model, MagicItemRewardWindowView view) : base(model, view)
        {
            View.InitializeWindow(Model.ItemSprite, Model.LocalizationKey);
        }
    }
}
