/*
 * Fills the girl info panel from a GirlWindowInfo and reports wardrobe button presses as a
 * short-lived flag. A click sets IsWardrobeButtonClicked, and DoLateUpdate clears it, so a reader
 * must poll it before this view's late update runs.
 */
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class GirlWindowInfoView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Text _girlDescription;
        [SerializeField]
        private Text _magicName;
        [SerializeField]
        private UnityUi.Localization.UiTextCodeLocalizer _magicActionTime;
        [SerializeField]
        private UnityUi.Localization.UiTextCodeLocalizer _magicCooldown;
        [SerializeField]
        private Text _currentClothes;
        [SerializeField]
        private UnityUi.Localization.UiTextCodeLocalizer _clothesBonusDescription;
        [SerializeField]
        private Button _wardrobeButton;

        public bool IsWardrobeButtonClicked { get; private set; }

        private void Awake()
        {
            _wardrobeButton.onClick.AddListener(OnWardrobeButtonClicked);
        }

        public void Init(GirlWindowInfo info)
        {
            _girlDescription.text = info.GirlDescription;
            _magicName.text = info.MagicName;
            // Action time and cooldown are converted with ToString and handed to their localizers
            // as the format argument.
            _magicActionTime.Localize(info.ActionTime.ToString());
            _magicCooldown.Localize(info.Cooldown.ToString());
            _currentClothes.text = info.CurrentClothes;

            // With a null or empty bonus key the bonus localizer is left untouched, so it keeps
            // whatever text it already showed.
            if (string.IsNullOrEmpty(info.ClothesBonus))
            {
                return;
            }

            _clothesBonusDescription.LocalizeWithNewKey(info.ClothesBonus, info.ClothesBonusValue.ToString());
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            // Clearing here limits the flag to the frame in which the click was seen.
            IsWardrobeButtonClicked = false;
        }

        private void OnWardrobeButtonClicked()
        {
            IsWardrobeButtonClicked = true;
        }
    }
}
