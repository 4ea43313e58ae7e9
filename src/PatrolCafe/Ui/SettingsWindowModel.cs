/*
 * Backs the settings window. It reads and changes the music and sound off states through the audio
 * manager, opens a support mail link, and shows the user agreement and privacy policy through a
 * shared singleton. The window can be closed with back.
 */
using DRARITEC.Audio;
using EvvoRo;
using PatrolCafe.Purchasing;
using ModestTree;
using UnityEngine;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class SettingsWindowModel : BaseWindowModel
    {
        /// <summary>
        /// Formatted with the localized address into a mailto URI; for a value x the URL becomes
        /// mailto:x.
        /// </summary>
        private const string SupportLinkCommand = "mailto:{0}";
        private const string SupportLinkKey = "SETTINGS_SUPPORT_LINK";

        private readonly IPurchaseLauncher _purchaseLauncher;
        private readonly AudioManager      _audioManager;

        public SettingsWindowModel(IPurchaseLauncher purchaseLauncher,
                                   AudioManager      audioManager)
        {
            _purchaseLauncher = purchaseLauncher;
            _audioManager     = audioManager;
        }

        public override bool CanBeClosedWithBack => true;

        public override bool IsClosingWithBackBlocked => false;

        public bool IsMusicOff => _audioManager.IsMusicOff;

        public bool AreSoundsOff => _audioManager.AreSoundsOff;

        public void ShowSupport()
        {
            // The address comes from the localization table under SupportLinkKey, not from code.
            string to = Localization.Get(SupportLinkKey);

            if (to.IsEmpty())
            {
                Debug.LogError("Can't resolve support link key!");
            }
            
            Application.OpenURL(string.Format(SupportLinkCommand, to));
        }

        public void ShowAgreement()
        {
            EvvoRoMain.Instance.ShowUserAgreement();
        }

        public void ShowPolicy()
        {
            EvvoRoMain.Instance.ShowPrivacyPolicy();
        }

        /// <summary>
        /// Passing true turns music off, matching the meaning of IsMusicOff.
        /// </summary>
        public void SetMusic(bool isOff)
        {
            _audioManager.SetMusic(isOff);
        }

        public void SetSounds(bool isOff)
        {
            _audioManager.SetSounds(isOff);
        }
    }
}
