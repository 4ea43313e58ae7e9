using UnityEngine;

namespace EvvoRo
{
    /// <summary>
    /// Opens the publisher's legal pages in the browser.
    /// </summary>
    public class EvvoRoMain
    {
        // The real addresses are not in the project; these are placeholders.
        public const string UserAgreementUrl = "https://example.com/user-agreement";
        public const string PrivacyPolicyUrl = "https://example.com/privacy-policy";

        private static EvvoRoMain _instance;

        private readonly IOpenUrl _openUrl;

        internal EvvoRoMain(IOpenUrl openUrl)
        {
            _openUrl = openUrl;
        }

        public static EvvoRoMain Instance => _instance ?? (_instance = new EvvoRoMain(new ApplicationOpenUrl()));

        public void ShowUserAgreement()
        {
            _openUrl.OpenUrl(UserAgreementUrl);
        }

        public void ShowPrivacyPolicy()
        {
            _openUrl.OpenUrl(PrivacyPolicyUrl);
        }

        private class ApplicationOpenUrl : IOpenUrl
        {
            public void OpenUrl(string url)
            {
                Application.OpenURL(url);
            }
        }
    }
}
