/*
 * Gift progress bar on the girl window, with a gift button that is shown only once progress
 * reaches 1. Its click flag is cleared in DoLateUpdate.
 */
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class GirlWindowGiftBarView : BaseViewMonoBehaviour
    {
        [SerializeField] private Slider _giftBar;
        [SerializeField] private Button _giftButton;
        [SerializeField] private GameObject _giftButtonInactive;

        public bool IsGiftButtonClicked { get; private set; }

        private void Awake()
        {
            _giftButton.onClick.AddListener(OnGiftButtonClicked);
        }

        public void SetProgress(float progress)
        {
            _giftBar.value = progress;
            // Counts as full at 1 or above. For example, 0.99 keeps the inactive placeholder,
            // while 1.0 shows the button.
            var isActive = progress >= 1f;

            _giftButton.gameObject.SetActive(isActive);
            _giftButtonInactive.SetActive(!isActive);
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            // Cleared in late update, so the flag set by a click stays readable until this call.
            IsGiftButtonClicked = false;
        }

        private void OnGiftButtonClicked() => IsGiftButtonClicked = true;
    }
}
