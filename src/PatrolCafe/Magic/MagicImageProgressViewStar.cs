/*
 * Progress view like MagicImageProgressView, but without purchase-state objects. When the magic is
 * locked, both the action and cooldown fills become 0, so every icon is hidden. Otherwise the
 * MagicUiInfo fractions are applied directly to the two icon lists.
 */
using System.Collections.Generic;
using PatrolCafe.Cafe.Girls;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Magic
{
    public class MagicImageProgressViewStar : BaseMagicProgressView
    {
        [SerializeField]
        private List<Image> _actionIcons;
        [SerializeField]
        private List<Image> _cooldownIcons;
        [SerializeField]
        private Girls _girl;


        public override Girls Girl => _girl;

        public override void SetMagicInfo(MagicUiInfo magicUiInfo)
        {
            var actionIconFill = magicUiInfo.IsBlockedByPurchase ? 0f : magicUiInfo.NormalizedActionValue;
            // Unlike the other view, the cooldown fill is 0 rather than 1 when locked, so nothing
            // at all is shown.
            var cooldownIconsFill = magicUiInfo.IsBlockedByPurchase ? 0f : magicUiInfo.NormalizedCooldownValue;
            SetMagicImagesValues(cooldownIconsFill, _cooldownIcons);
            SetMagicImagesValues(actionIconFill, _actionIcons);
        }

        private void SetMagicImagesValues(float value, List<Image> icons)
        {
            foreach (var icon in icons)
            {
                // Non-positive values hide the icon; positive ones re-enable it if needed and set
                // fillAmount to the value.
                if (value <= Mathf.Epsilon)
                {
                    if (icon.gameObject.activeSelf)
                    {
                        icon.gameObject.SetActive(false);
                    }
                    continue;
                }

                if (!icon.gameObject.activeSelf)
                {
                    icon.gameObject.SetActive(true);
                }

                icon.fillAmount = value;
            }
        }
    }
}
