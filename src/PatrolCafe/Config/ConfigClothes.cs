/*
 * Holds the wardrobe settings asset: one ClothesInfo per outfit type and one
 * ClothesBonusDescription per bonus type, plus the dressing-room rotation time and an opening
 * quest id. Most lookups go through GetClothesInfo. It maps ClothesTypes.None to the entry flagged
 * IsDefault and otherwise takes the first entry with a matching type. The per-field getters then
 * read that entry directly, so they need an entry to exist for the requested type. Bonus text is
 * resolved in two steps: from the outfit's bonus type to the matching description entry.
 */
using System;
using PatrolCafe.Config.Quests;
using PatrolCafe.Wardrobe;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigClothes : ScriptableObject
    {
        [SerializeField] private float _dressroomRotationTime;
        [SerializeField] private QuestIds _openQuestId;


        [SerializeField] private List<ClothesInfo> _infos;
        [SerializeField] private List<ClothesBonusDescription> _bonusDescriptions;

        public float DressroomRotationTime
        {
            get { return _dressroomRotationTime; }
            set { _dressroomRotationTime = value; }
        }

        public QuestIds OpenQuestId
        {
            get { return _openQuestId; }
            set { _openQuestId = value; }
        }

        public List<ClothesInfo> Infos
        {
            get { return _infos; }
            set { _infos = value; }
        }

        public List<ClothesBonusDescription> BonusDescriptions
        {
            get { return _bonusDescriptions; }
            set { _bonusDescriptions = value; }
        }


        /// <summary>
        /// These are lazy projections over the current Infos list, so each enumeration re-reads the
        /// list and sees any edits made to it since.
        /// </summary>
        public IEnumerable<ClothesIconInfo> DressIconInfos
        {
            get { return Infos.Select(x => x.DressIconInfo); }
        }

        public IEnumerable<ClothesIconInfo> HairIconInfos
        {
            get { return Infos.Select(x => x.HairIconInfo); }
        }

        /// <summary>
        /// Yields the types of entries flagged IsFullVersionRequired, in list order.
        /// </summary>
        public IEnumerable<ClothesTypes> OfferClothes
        {
            get { return Infos.Where(x => x.IsFullVersionRequired).Select(x => x.ClothesType); }
        }

        public ClothesTypes DefaultClothesType
        {
            get { return DefaultClothesInfo.ClothesType; }
        }

        /// <summary>
        /// DefaultClothesType and GetClothesInfo(None) depend on some entry being flagged
        /// IsDefault. If several are flagged, the first in list order wins.
        /// </summary>
        private ClothesInfo DefaultClothesInfo
        {
            get { return Infos.FirstOrDefault(x => x.IsDefault); }
        }

        /// <summary>
        /// Seeds both lists with one entry for every enum value except None, so a newly created
        /// asset starts with a full set of outfit and bonus entries.
        /// </summary>
        public ConfigClothes()
        {
            CreateInfos();
            CreateBonusDescriptions();
        }

        public string GetDressLocKey(ClothesTypes clothesType)
        {
            ClothesInfo clothesInfo = GetClothesInfo(clothesType);
            return clothesInfo.DressLocKey;
        }

        public int GetGirlLevelToUnlock(ClothesTypes clothesType)
        {
            ClothesInfo clothesInfo = GetClothesInfo(clothesType);
            return clothesInfo.GirlLevelToUnlock;
        }

        public Cafe.Rooms.RoomTypes GetRoomTypeToUnlock(ClothesTypes clothesType)
        {
            ClothesInfo clothesInfo = GetClothesInfo(clothesType);
            return clothesInfo.OpenRoomToUnlock;
        }

        public bool GetIsFullVersionRequired(ClothesTypes clothesType)
        {
            ClothesInfo clothesInfo = GetClothesInfo(clothesType);
            return clothesInfo.IsFullVersionRequired;
        }

        public int GetCost(ClothesTypes clothesType)
        {
            ClothesInfo clothesInfo = GetClothesInfo(clothesType);
            return clothesInfo.Cost;
        }

        public string GetBonusLocalizationKey(ClothesTypes clothesType)
        {
            ClothesInfo clothesInfo = GetClothesInfo(clothesType);
            ClothesBonusTypes bonusType = clothesInfo.Bonus.BonusType;
            // Descriptions are matched by bonus type. A bonus type with no description entry, such
            // as None in the seeded list, yields string.Empty rather than null.
            ClothesBonusDescription description = BonusDescriptions.FirstOrDefault(x => x.Type == bonusType);

            if (description == null)
            {
                return string.Empty;
            }

            return description.BonusLocKey;
        }

        public int GetBonusValue(ClothesTypes clothesType)
        {
            ClothesInfo clothesInfo = GetClothesInfo(clothesType);
            // Integer division spreads the bonus over GirlsHelper.Count() and truncates. For
            // example, a Value of 10 with a count of 3 gives 3.
            return clothesInfo.Bonus.Value / GirlsHelper.Count();
        }

        public SkinInfo GetDressSkinInfo(Cafe.Girls.Girls girl, ClothesTypes clothesType)
        {
            ClothesInfo clothesInfo = GetClothesInfo(clothesType);
            return clothesInfo.GetDressSkinInfo(girl);
        }

        public SkinInfo GetHairSkinInfo(Cafe.Girls.Girls girl, ClothesTypes clothesType)
        {
            ClothesInfo clothesInfo = GetClothesInfo(clothesType);
            return clothesInfo.GetHairSkinInfo(girl);
        }

        public List<ClothesBonusInfo> GetBonusInfos(ClothesBonusTypes bonusType)
        {
            return Infos.Where(x => x.Bonus.BonusType == bonusType).Select(x => x.BonusInfo).ToList();
        }

        /// <summary>
        /// Returns the first entry unlocked at exactly this level that is not full-version-only and
        /// has a kit for this girl, or null when none qualifies.
        /// </summary>
        public ClothesInfo GetGirlClothesByLevel(int level, Cafe.Girls.Girls girl)
        {
            return _infos.FirstOrDefault(i => i.GirlLevelToUnlock == level &&
                                              !i.IsFullVersionRequired &&
                                              i.Kits.FirstOrDefault(k => k.Girl == girl) != null);
        }

        /// <summary>
        /// None stands for the default outfit. Any other type must have an entry, because callers
        /// such as the getters above read fields from the result without checking it.
        /// </summary>
        public ClothesInfo GetClothesInfo(ClothesTypes clothesType)
        {
            if (clothesType == ClothesTypes.None)
            {
                return DefaultClothesInfo;
            }

            return Infos.FirstOrDefault(x => x.ClothesType == clothesType);
        }

        private void CreateInfos()
        {
            _infos = new List<ClothesInfo>();

            // Enum.GetValues returns values in ascending order, so the seeded entries follow the
            // enum's order.
            foreach (ClothesTypes clothesType in Enum.GetValues(typeof(ClothesTypes)))
            {
                if (clothesType == ClothesTypes.None)
                {
                    continue;
                }

                ClothesInfo info = new ClothesInfo(clothesType);
                _infos.Add(info);
            }
        }

        private void CreateBonusDescriptions()
        {
            _bonusDescriptions = new List<ClothesBonusDescription>();

            foreach (ClothesBonusTypes bonusType in Enum.GetValues(typeof(ClothesBonusTypes)))
            {
                if (bonusType == ClothesBonusTypes.None)
                {
                    continue;
                }

                ClothesBonusDescription description = new ClothesBonusDescription(bonusType);
                _bonusDescriptions.Add(description);
            }
        }
    }
}
