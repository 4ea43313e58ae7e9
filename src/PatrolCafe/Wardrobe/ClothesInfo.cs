/*
 * Holds the configuration for one clothes type: cost, unlock conditions, a bonus, icons,
 * localization keys, and per-girl kits. Each kit pairs a dress skin with a hair skin for one girl.
 * A new instance gets one empty kit for every Girls value except None. The skin lookups take a
 * girl, find her kit, and return its dress or hair SkinInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Girls;
using UnityEngine;
using UnityEngine.Serialization;

namespace PatrolCafe.Wardrobe
{
    [Serializable]
    public class ClothesInfo
    {
        [SerializeField] private ClothesTypes _clothesType;
        [SerializeField] private string _dressLocKey;
        [SerializeField] private string _hairLocKey;
        /// <summary>
        /// Lookups take the first kit whose Girl matches, so a later kit with the same girl is
        /// never reached.
        /// </summary>
        [SerializeField] private List<ClothesKit> _kits;
        [SerializeField] private int _cost;
        [SerializeField] private bool _isDefault;
        [SerializeField] private int _girlLevelToUnlock;
        [SerializeField] private Cafe.Rooms.RoomTypes _openRoomToUnlock;
        [SerializeField] private bool _isFullVersionRequired;
        [SerializeField] private ClothesBonus _bonus;
        [SerializeField] private Sprite _dressIcon;
        [SerializeField] private Sprite _hairIcon;

        /// <summary>
        /// Only the type and the empty per-girl kits are set here; cost, keys, icons, bonus and
        /// unlock fields keep their defaults until assigned through the properties or the
        /// serializer.
        /// </summary>
        public ClothesInfo(ClothesTypes clothType)
        {
            _clothesType = clothType;
            _kits = new List<ClothesKit>();
            // Builds one empty kit per girl so every girl can be filled in; Girls.None is skipped
            // because it names no girl.
            foreach (Girls girl in Enum.GetValues(typeof(Girls)))
            {
                if (girl == Girls.None) continue;
                var kit = new ClothesKit()
                {
                    Girl = girl
                };
                _kits.Add(kit);
            }
        }
        
        /// <summary>
        /// The setter replaces the whole list, and later skin lookups search the new list.
        /// </summary>
        public List<ClothesKit> Kits
        {
            get => _kits;
            set => _kits = value;
        }

        public ClothesTypes ClothesType
        {
            get => _clothesType;
            set => _clothesType = value;
        }

        public string DressLocKey
        {
            get => _dressLocKey;
            set => _dressLocKey = value;
        }

        public string HairLocKey
        {
            get => _hairLocKey;
            set => _hairLocKey = value;
        }

        public int Cost
        {
            get => _cost;
            set => _cost = value;
        }

        public bool IsDefault
        {
            get => _isDefault;
            set => _isDefault = value;
        }

        public int GirlLevelToUnlock
        {
            get => _girlLevelToUnlock;
            set => _girlLevelToUnlock = value;
        }

        public Cafe.Rooms.RoomTypes OpenRoomToUnlock
        {
            get => _openRoomToUnlock;
            set => _openRoomToUnlock = value;
        }

        public bool IsFullVersionRequired
        {
            get => _isFullVersionRequired;
            set => _isFullVersionRequired = value;
        }

        public ClothesBonus Bonus
        {
            get => _bonus;
            set => _bonus = value;
        }

        public Sprite DressIcon
        {
            get => _dressIcon;
            set => _dressIcon = value;
        }

        public Sprite HairIcon
        {
            get => _hairIcon;
            set => _hairIcon = value;
        }

        /// <summary>
        /// Each read builds a new info object that pairs this clothes type with the current icon.
        /// </summary>
        public ClothesIconInfo DressIconInfo => new ClothesIconInfo(_clothesType, _dressIcon);
        public ClothesIconInfo HairIconInfo => new ClothesIconInfo(_clothesType, _hairIcon);
        /// <summary>
        /// Bonus.Value is read at the moment of access, so a bonus changed later is picked up by
        /// the next read.
        /// </summary>
        public ClothesBonusInfo BonusInfo => new ClothesBonusInfo(_clothesType, Bonus.Value);

        public SkinInfo GetDressSkinInfo(Girls girl)
        {
            var kit = GetKit(girl);
            return kit.Dress;
        }

        public SkinInfo GetHairSkinInfo(Girls girl)
        {
            var kit = GetKit(girl);
            return kit.Hair;
        }

        /// <summary>
        /// First throws InvalidOperationException when no kit has this girl. For example,
        /// Girls.None never gets a kit from the constructor.
        /// </summary>
        private ClothesKit GetKit(Girls girl)
        {
            return _kits.First(x => x.Girl == girl);
        }
    }
    
    [Serializable]
    public class ClothesKit
    {
        [SerializeField] private Girls _girl;
        [SerializeField] private SkinInfo _dress;
        [SerializeField] private SkinInfo _hair;

        /// <summary>
        /// Dress and Hair start as empty SkinInfo objects, so they are non-null on a new kit, but
        /// their Rig and Material stay unset until assigned.
        /// </summary>
        public ClothesKit()
        {
            _dress = new SkinInfo();
            _hair = new SkinInfo();
        }

        public Girls Girl { get => _girl; set => _girl = value; }
        public SkinInfo Dress { get => _dress; set => _dress = value; }
        public SkinInfo Hair { get => _hair; set => _hair = value; }
    }
}
