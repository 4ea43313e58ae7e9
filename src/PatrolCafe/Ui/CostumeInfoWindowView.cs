/*
 * Fills the costume info window with its title, icons, bonus line, price block and at most one
 * unlock requirement. Init checks the requirements in priority order: full version, then room,
 * then girl level. It stops at the first one that applies, so a costume needing both a room and a
 * level shows only the room.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class CostumeInfoWindowView : BaseWindowView
    {
        [SerializeField] private Text _costumeName;
        [SerializeField] private Image _dressIcon;
        [SerializeField] private Image _hairIcon;
        [SerializeField] private UiTextCodeLocalizer _bonusText;
        [SerializeField] private UiTextCodeLocalizer _girlLevelText;
        [SerializeField] private UiTextCodeLocalizer _roomText;
        [SerializeField] private UiTextLocalizer _fullVersionText;
        [SerializeField] private Text _costText;
        [SerializeField] private GameObject _costPlace;
        [SerializeField] private GameObject _costLock;
        [SerializeField] private GameObject _requirementsPlace;

        /// <summary>
        /// Only switches objects on and never hides any, so for a purchased costume the requirement
        /// area stays as the prefab left it.
        /// </summary>
        public void Init(WardrobeWindowUnlockInfo info)
        {
            if (info.IsPurchased)
                return;
            
            if (info.IsFullVersionRequired)
            {
                _requirementsPlace.SetActive(true);
                _fullVersionText.gameObject.SetActive(true);
                return;
            }
            
            // None (a met room) counts as needing no room unlock; any other room becomes the
            // displayed requirement.
            var isRoomNeeded = info.Room != Cafe.Rooms.RoomTypes.None;
            if (isRoomNeeded)
            {
                _requirementsPlace.SetActive(true);
                _roomText.gameObject.SetActive(true);
                
                _roomText.Localize(info.RoomLocalized);
                
                return;
            }
            
            var girlLevel = info.GirlLevel;
            // A level of zero or below means there is no level gate and nothing is shown.
            var isGirlLevelNeeded = girlLevel > 0;
            if (isGirlLevelNeeded)
            {
                _requirementsPlace.SetActive(true);
                _girlLevelText.gameObject.SetActive(true);
                
                _girlLevelText.Localize(girlLevel.ToString());
            }
        }
        
        public void SetTitle(string dressName)
        {
            _costumeName.text = dressName;
	    }

        public void SetIcons(Sprite dressSprite, Sprite hairSprite)
        {
            _dressIcon.sprite = dressSprite;
            _hairIcon.sprite = hairSprite;
        }

        public void SetBonusDescription(string bonusDesc, int bonusValue)
        {
	        // Passes the numeric bonus as text together with the bonus localization key.
	        _bonusText.LocalizeWithStaticAppend(bonusDesc, bonusValue.ToString(), true);
        }

        public void SetCost(int cost, bool isPurchased, bool isEnoughMoney)
        {
	        // The price shows only for a positive cost on an unpurchased item; a cost of 0 or a
	        // purchased item hides it.
	        var isCostVisible = cost > 0 && !isPurchased;
	        _costPlace.SetActive(isCostVisible);
	        // The lock follows affordability alone, whether or not the price block is visible. The
	        // cost text is written even when the block is hidden.
	        _costLock.SetActive(!isEnoughMoney);
	        _costText.text = cost.ToString();
        }
    }
}
