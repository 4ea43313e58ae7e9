using UnityEngine;

namespace DRARITEC.UserRating
{
    /// <summary>
    /// Asks the player to rate the game with a native Ok/Cancel dialog. Ok opens the store page and
    /// the prompt is never shown again; Cancel leaves it for a later request.
    /// </summary>
    public class UserRatingMain
    {
        private const string RatedKey = "UserRating.Rated";
        private const string ShownCountKey = "UserRating.ShownCount";

        private const string TitleKey = "RATE_TITLE";
        private const string MessageKey = "RATE_MESSAGE";
        private const string OkKey = "RATE_OK";
        private const string CancelKey = "RATE_LATER";

        private static UserRatingMain _instance;

        // The dialog waiting for an answer; a destroyed one (scene change) no longer counts.
        private AndroidAlertMain _alert;

        public static UserRatingMain Instance => _instance ?? (_instance = new UserRatingMain());

        public bool IsRated => PlayerPrefs.GetInt(RatedKey, 0) == 1;

        public int ShownCount => PlayerPrefs.GetInt(ShownCountKey, 0);

        public string StoreUrl => "market://details?id=" + Application.identifier;

        /// <summary>
        /// Shows the prompt unless the game was rated or a prompt is still waiting for an answer.
        /// </summary>
        public bool TryToShow()
        {
            if (IsRated || _alert != null)
            {
                return false;
            }

            _alert = AndroidAlertMain.Instance;
            _alert.OkButtonPressed += OnRate;
            _alert.CancelButtonPressed += OnLater;

            PlayerPrefs.SetInt(ShownCountKey, ShownCount + 1);
            PlayerPrefs.Save();

            _alert.ShowAlertOkCancel(UnityUi.Localization.Localization.Get(TitleKey),
                UnityUi.Localization.Localization.Get(MessageKey),
                UnityUi.Localization.Localization.Get(OkKey),
                UnityUi.Localization.Localization.Get(CancelKey));

            return true;
        }

        private void OnRate()
        {
            StopWaiting();
            PlayerPrefs.SetInt(RatedKey, 1);
            PlayerPrefs.Save();
            Application.OpenURL(StoreUrl);
        }

        private void OnLater()
        {
            StopWaiting();
        }

        private void StopWaiting()
        {
            if (!ReferenceEquals(_alert, null))
            {
                _alert.OkButtonPressed -= OnRate;
                _alert.CancelButtonPressed -= OnLater;
            }

            _alert = null;
        }
    }
}
