/*
 * Drives the dialog window. The constructor gives the view its providers and shows the first
 * phrase. On each late update, a Next click becomes Model.Next, and the new phrase and
 * click-through setting are pushed to the view when the model reports them changed.
 */
using PatrolCafe.Config;

namespace PatrolCafe.Ui
{
    public class DialogWindowController : BaseWindowController<DialogWindowModel, DialogWindowView>
    {
        public DialogWindowController(DialogWindowModel model,
                                      DialogWindowView view,
                                      IDialogSpriteProvider dialogSpriteProvider,
                                      LocalizationDataProvidersContainer localizationDataProvidersContainer)
            : base(model, view)
        {
            View.SetDialogSpriteProvider(dialogSpriteProvider);
            View.SetDialogDataProvider(localizationDataProvidersContainer);
            // Must come after the two provider setters, because adding a phrase looks up its
            // sprite and localization data through them.
            View.AddDialogSetting(Model.DialogSetting.Value);
            View.CanClickThrough = Model.CanClickThrough.Value;
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            if (View.IsButtonNextClicked == false)
            {
                return;
            }

            Model.Next();

            // When Next closes the window on the last phrase, the setting is not reassigned, so no
            // bubble is added.
            if (Model.DialogSetting.IsChanged)
            {
                View.AddDialogSetting(Model.DialogSetting.Value);
            }

            if (Model.CanClickThrough.IsChanged)
            {
                View.CanClickThrough = Model.CanClickThrough.Value;
            }
        }
    }
}
