/*
 * Wires the wardrobe window model to its view. The constructor starts the dressroom with the
 * showcase size and fills the view with the caption, icons, statuses and chosen clothes. Updating
 * hands the view's toggled clothes to the model, and Updated pushes back statuses, button and
 * unlock info. LateUpdating forwards clicks, and LateUpdated applies the render texture and, after
 * a rotation, the new girl's caption and outfit.
 */
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class WardrobeWindowController : BaseWindowController<WardrobeWindowModel, WardrobeWindowView>
    {
        public WardrobeWindowController(WardrobeWindowModel model, WardrobeWindowView view)
            : base(model, view)
        {
            Model.CheckDressroomLaunch(View.ShowcaseWindowSize);

            View.SetCaption(Model.GirlName);
            View.SetDressIcons(Model.DressIconInfos);
            View.SetHairIcons(Model.HairIconInfos);
            View.UpdateIconsStatuses(Model.ClothStatuses);
            View.SetChosenClothes(Model.ChosenDress, Model.ChosenHair);
            View.UpdateArrows(Model.NeedArrows);
            View.SetFullVersionPrice(Model.FullVersionPrice);
        }

        protected override void Updating()
        {
            base.Updating();

            Model.UpdateChosenClothes(View.ToggledDress, View.ToggledHair);
        }

        protected override void Updated()
        {
            base.Updated();

            View.UpdateArrows(Model.NeedArrows);
            View.SetIsFullVersionRequired(Model.IsFullVersionRequired);

            View.UpdateIconsStatuses(Model.ClothStatuses);
            View.UpdateBuyButtonState(Model.ButtonInfo);
            View.UpdateUnlockInfo(Model.DressUnlockInfo.IsUnlocked(), Model.BonusValue);
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            Model.UpdateButtons(View.IsBuyButtonClicked, View.IsLeftButtonClicked, View.IsRightButtonClicked);
            if (View.IsButtonPurchaseFullVersionClicked)
            {
                Model.PurchaseFullVersion();
            }

            if (View.IsInfoButtonClicked)
            {
                Model.ShowClothesInfoWindow();
            }
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();

            View.SetShowcaseTexture(Model.RenderTexture);
            // The model sets this flag in its LateUpdate and clears it in its next Update, so this
            // refresh runs once per rotation.
            if (Model.IsDressroomRotated)
            {
                View.SetCaption(Model.GirlName);
                View.SetChosenClothes(Model.ChosenDress, Model.ChosenHair);
            }
        }
    }
}
