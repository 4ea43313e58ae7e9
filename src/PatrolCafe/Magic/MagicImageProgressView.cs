/*
 * Unity view that draws one girl's magic progress as image fills and shows either the purchased or
 * the locked group of objects. SetMagicInfo turns a MagicUiInfo into fill amounts for the cooldown
 * and action icon lists. Any icon whose value is zero or less is hidden instead of filled. The
 * method then swaps the purchase-state object groups.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Magic
{
    public class MagicImageProgressView : BaseMagicProgressView
    {
        [SerializeField]
        private List<Image> _actionIcons;
        [SerializeField]
        private List<Image> _cooldownIcons;
        [SerializeField]
        private Girls _girl;
        [SerializeField]
        private GameObject[] _purchasedObjs;
        [SerializeField]
        private GameObject[] _notPurchasedObjs;


        public override Girls Girl => _girl;


        public override void SetMagicInfo(MagicUiInfo magicUiInfo)
        {
            // When the magic is locked by purchase, the cooldown icons are drawn full at 1 and the
            // action icons get 0, which hides them.
            var cooldownIconsFill = magicUiInfo.IsBlockedByPurchase ? 1f : magicUiInfo.NormalizedCooldownValue;
            var actionIconFill = magicUiInfo.IsBlockedByPurchase ? 0f : magicUiInfo.NormalizedActionValue;

            SetMagicImagesValues(cooldownIconsFill, _cooldownIcons);
            SetMagicImagesValues(actionIconFill, _actionIcons);
            SetBlockedByPurchase(magicUiInfo.IsBlockedByPurchase);
        }

        /// <summary>
        /// The two groups are always opposite: blocked shows the not-purchased objects and hides
        /// the purchased ones.
        /// </summary>
        public void SetBlockedByPurchase(bool blocked)
        {
            SetActive(_purchasedObjs, !blocked);
            SetActive(_notPurchasedObjs, blocked);
        }

        /// <summary>
        /// The same value is applied to every icon in the list.
        /// </summary>
        private void SetMagicImagesValues(float value, List<Image> icons)
        {
            foreach (var icon in icons)
            {
                // Values at or below Epsilon hide the icon instead of setting its fill. This
                // includes 0 and the -1 MagicsModel sends for unavailable girls. Checking
                // activeSelf first skips redundant SetActive calls.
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

        /// <summary>
        /// Null or empty arrays and null entries are skipped, so either group may be left
        /// unassigned.
        /// </summary>
        private void SetActive(GameObject[] objects, bool active)
        {
            if (objects == null || !objects.Any())
            {
                return;
            }

            foreach (var obj in objects)
            {
                if (obj == null)
                {
                    continue;
                }

                obj.SetActive(active);
            }
        }
    }
}
