/*
 * Shows the level-up details: the level number, girl sprite, magic duration and cooldown, and a
 * scaled copy of the magic icon under every root. The clothes plate stays hidden until SetClothes
 * is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;
using Localization = UnityUi.Localization.Localization;

namespace PatrolCafe.Ui
{
    public class LevelUpWindowView : BaseWindowView
    {
        [SerializeField]
        private Text _levelUpText;
        [SerializeField]
        private Image _girlImage;
        [SerializeField]
        private Image _clothesImage;
        [SerializeField]
        private Transform[] _magicImageRoots;
        [SerializeField]
        private UiTextCodeLocalizer _textMagicDuration;
        [SerializeField]
        private UiTextCodeLocalizer _textMagicCooldown;
        [SerializeField]
        private UiTextCodeLocalizer _textClothesName;
        [SerializeField]
        private GameObject _clothesPlate;
        [SerializeField]
        private float _magicIconPrefabScaler = 0.5f;

        public void Awake()
        {
            base.Awake();
            // The plate is hidden by default, so a level with no unlocked clothes shows no clothes
            // section.
            _clothesPlate.gameObject.SetActive(false);
        }

        public void SetLevel(int newLevel)
        {
            _levelUpText.text = newLevel.ToString();
        }

        public void SetMagic(TimeSpan duration, TimeSpan cooldown)
        {
            // TimeSpan.ToString uses the constant format. For example, 87.7 seconds becomes
            // "00:01:27.7000000" before it reaches the localizer.
            _textMagicDuration.Localize(duration.ToString());
            _textMagicCooldown.Localize(cooldown.ToString());
        }

        public void SetClothes(Sprite clothesSprite, string dressKey)
        {
            // The dress key is resolved through Localization.Get first, and the resulting text is
            // passed as the localizer's argument.
            _textClothesName.Localize(Localization.Get(dressKey));
            _clothesPlate.gameObject.SetActive(true);
            _clothesImage.sprite = clothesSprite;
        }

        public void SetMagicPrefab(GameObject _magicPrefab)
        {
            // One icon instance is created per root, so the number of icons equals the length of
            // _magicImageRoots.
            foreach (var magicImageRoot in _magicImageRoots)
            {
                var magic = Instantiate(_magicPrefab, magicImageRoot);
                // The scaler multiplies the prefab's own scale. For example, (1,1,1) with 0.5
                // becomes (0.5,0.5,0.5).
                magic.transform.localScale *= _magicIconPrefabScaler;
            }
        }

        public void SetGirlSprite(Sprite girlSprite)
        {
            _girlImage.sprite = girlSprite;
        }
    }
}
