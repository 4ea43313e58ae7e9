/*
 * Connects the unlock/upgrade room window. On construction it hands the view's button positions to
 * the model and fills the view with the ingredient, money, item, background and name data the
 * model prepared. During late update, a click on the upgrade button makes the model upgrade the
 * room and spend its cost, then closes the window.
 */
using PatrolCafe.Cafe.Rooms;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class UnlockUpgradeRoomWindowController : BaseWindowController<UnlockUpgradeRoomWindowModel, UnlockUpgradeRoomWindowView>
    {
        public UnlockUpgradeRoomWindowController(UnlockUpgradeRoomWindowModel model, UnlockUpgradeRoomWindowView view) : base(model, view)
        {
            Model.SetUnlockUpgradeButtonPosition(View.ButtonPosition);
            Model.SetExitButtonsPosition(View.ExitButtonPosition);
            InitializeView();
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();
            if(View.IsUpgradeButtonButtonClick)
            {
                Model.UpgradeRoom();
                Model.Close();
            }
        }

        private void InitializeView()
        {
            foreach (var item in Model.MagicIngredientsRequirement)
            {
                View.SetMagicIngredient(item.IngredientId, item.RequiremntCount, item.IsEnough);
            }
            // SetIsUnlock must run before the label and magic item calls, because they read the
            // unlock flag it stores in the view.
            View.SetIsUnlock(Model.IsUnlock);
            View.SetUnlockUpgradeLabels(Model.UnlockLableKey, Model.UpgradeLableKey);
            View.SetMoneyRequired(Model.MoneyRequirement.RequiremntCount, Model.MoneyRequirement.IsEnough);
            View.SetMagicItemData(Model.ItemSprite);
            View.SetBacgroundSprite(Model.UpgradeRoomSprite);
            View.SetRoomName(UnityUi.Localization.Localization.Get(Model.LocalizationKey));
        }
    }
}
