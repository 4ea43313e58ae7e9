/*
 * Shows one dress or hair icon in the wardrobe list. Init assigns its type and sprite.
 * UpdateStatus shows a coin for PurchaseAvailable, a padlock and a faded image for Locked, and
 * neither for other statuses. The toggle reports choices through IsChooseButtonClicked until
 * DoLateUpdate clears it.
 */
using DRARITEC.MVC;
using PatrolCafe.Wardrobe;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class WardrobeWindowClothIcon : BaseViewMonoBehaviourWithProperties
    {
        [SerializeField]
        private Image _clothImage = null;
        [SerializeField]
        private Toggle _chooseToggle = null;
        [SerializeField]
        private GameObject _coin = null;
        [SerializeField]
        private GameObject _padlock = null;
        [SerializeField]
        private float _lockedAlpha = 0.30588236f;

        public ClothesTypes ClothType { get; private set; }

        public bool IsChooseButtonClicked { get; private set; }

        private void Awake()
        {
            _chooseToggle.onValueChanged.AddListener(ChooseToggled);
        }

        public void Init(ClothesIconInfo info)
        {
            ClothType = info.ClothType;
            _clothImage.sprite = info.Sprite;
        }

        public void UpdateStatus(ClothStatus status)
        {
            var isLocked = status == ClothStatus.Locked;
            _coin.SetActive(status == ClothStatus.PurchaseAvailable);
            _padlock.SetActive(isLocked);
            var color = _clothImage.color;
            color.a = isLocked ? _lockedAlpha : 1f;
            _clothImage.color = color;
        }

        /// <summary>
        /// Setting isOn can raise onValueChanged, so a selection made in code also marks the icon
        /// as chosen until the next late update.
        /// </summary>
        public void SetToggled()
        {
            _chooseToggle.isOn = true;
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            IsChooseButtonClicked = false;
        }

        /// <summary>
        /// Turning the toggle off writes false, so only switching it on counts as a choice.
        /// </summary>
        private void ChooseToggled(bool isOn)
        {
            IsChooseButtonClicked = isOn;
        }
    }
}
