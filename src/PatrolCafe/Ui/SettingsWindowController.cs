/*
 * Links the settings view to its model. The constructor seeds the music and sound toggles from the
 * audio state. Each late update then polls the view's click flags and toggle changes and forwards
 * each one to the matching model call.
 */
using PatrolCafe.Ui;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class SettingsWindowController : BaseWindowController<SettingsWindowModel, SettingsWindowView>
    {
        public SettingsWindowController(SettingsWindowModel model, SettingsWindowView view)
            : base(model, view)
        {
            View.InitSettings(Model.IsMusicOff, Model.AreSoundsOff);
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            // The five checks are independent, so several can act in the same update.
            CheckSupportClicked();
            CheckAgreementClicked();
            CheckPolicyClicked();
            CheckMusicToggled();
            CheckSoundsToggled();
        }

        private void CheckSupportClicked()
        {
            if (View.IsSupportClicked)
            {
                Model.ShowSupport();
            }
        }

        private void CheckAgreementClicked()
        {
            if (View.IsAgreementClicked)
            {
                Model.ShowAgreement();
            }
        }

        private void CheckPolicyClicked()
        {
            if (View.IsPolicyClicked)
            {
                Model.ShowPolicy();
            }
        }

        private void CheckMusicToggled()
        {
            if (View.IsMusicToggled.IsChanged)
            {
                // The toggle value is passed as the off state, since InitSettings turns the toggle
                // on when music is off.
                Model.SetMusic(View.IsMusicToggled.Value);
            }
        }

        private void CheckSoundsToggled()
        {
            if (View.IsSoundsToggled.IsChanged)
            {
                Model.SetSounds(View.IsSoundsToggled.Value);
            }
        }
    }
}
