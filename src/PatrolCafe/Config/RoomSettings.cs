/*
 * Per-room settings kept in the ConfigRooms list: the room they apply to, a required item,
 * localization keys for the room name and titles, and a list of upgrade requirements. Each
 * UpgradeRequirementsData holds a money cost, magic ingredient counts and a sprite. Neither list
 * property has a setter, and each creates its list on first read, so callers always get a non-null
 * list and change it in place.
 */
using System.Collections.Generic;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Cafe.Rooms;
using Newtonsoft.Json;
using PatrolCafe.Config.Quests;
using UnityEngine;

namespace PatrolCafe.Config
{
    [System.Serializable]
    public class RoomSettings
    {
        [SerializeField] private Items _requiredItem;
        /// <summary>
        /// This is the key used by ConfigRooms.GetRoomSettings. The first entry with a matching
        /// room wins, so later duplicates are never found.
        /// </summary>
        [SerializeField] private RoomTypes _room;
        [SerializeField] private string _roomNamelocalizationKey;
        [SerializeField] private string _roomTitleUnlockLocKey;
        [SerializeField] private string _roomTitleUpgradeLocKey;
        [SerializeField] private List<UpgradeRequirementsData> _upgradeRequirements;

        public Items RequiredItem
        {
            get { return _requiredItem; }
            set { _requiredItem = value; }
        }

        public RoomTypes Room
        {
            get { return _room; }
            set { _room = value; }
        }

        public string RoomNamelocalizationKey
        {
            get { return _roomNamelocalizationKey; }
            set { _roomNamelocalizationKey = value; }
        }

        public string RoomTitleUnlockLocKey
        {
            get { return _roomTitleUnlockLocKey; }
            set { _roomTitleUnlockLocKey = value; }
        }

        public List<UpgradeRequirementsData> UpgradeRequirements
        {
            get
            {
                // Serialized data may leave the list null; creating it here spares callers a null
                // check.
                if (_upgradeRequirements == null)
                {
                    _upgradeRequirements = new List<UpgradeRequirementsData>();
                }

                return _upgradeRequirements;
            }
        }

        public string RoomTitleUpgradeLocKey
        {
            get { return _roomTitleUpgradeLocKey; }
            set { _roomTitleUpgradeLocKey = value; }
        }
    }

    /// <summary>
    /// One set of costs for a room upgrade, made of money and magic ingredient counts, along with
    /// the sprite attached to it.
    /// </summary>
    [System.Serializable]
    public class UpgradeRequirementsData
    {
        [SerializeField] private int _requiredMoney;
        [SerializeField] private List<MagicIngredient> _magicIngredientsRequirements;
        [SerializeField] private Sprite _unlockRoomSprite;

        public int RequiredMoney
        {
            get { return _requiredMoney; }
            set { _requiredMoney = value; }
        }

        public Sprite UnlockRoomSprite
        {
            get { return _unlockRoomSprite; }
            set { _unlockRoomSprite = value; }
        }

        public List<MagicIngredient> MagicIngredients
        {
            get
            {
                // Same lazy creation as UpgradeRequirements, so the returned list is never null.
                if (_magicIngredientsRequirements == null)
                {
                    _magicIngredientsRequirements = new List<MagicIngredient>();
                }

                return _magicIngredientsRequirements;
            }
        }
    }
}
