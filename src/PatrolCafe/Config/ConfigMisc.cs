/*
 * Miscellaneous settings: the quest id for the rating request, a standard guest count for quests,
 * and the magic ingredient gift icons, each exposed through a plain getter and setter.
 */
using PatrolCafe.Config.Quests;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigMisc : ScriptableObject
    {
        #region fields

        [SerializeField]
        private QuestIds _ratingRequestQuestId;

        [SerializeField]
        private int _questStandardGuestsCount;

        [SerializeField]
        private List<MagicIngredientGiftIcon> _magicIngredientGiftIcons;

        #endregion

        #region public

        public QuestIds RatingRequestQuestId
        {
            get { return _ratingRequestQuestId; }
            set { _ratingRequestQuestId = value; }
        }

        public int QuestStandardGuestsCount
        {
            get { return _questStandardGuestsCount; }
            set { _questStandardGuestsCount = value; }
        }

        /// <summary>
        /// This getter does no lazy creation, so callers get whatever the field holds, null
        /// included.
        /// </summary>
        public List<MagicIngredientGiftIcon> MagicIngredientGiftIcons
        {
            get { return _magicIngredientGiftIcons; }
            set { _magicIngredientGiftIcons = value; }
        }
        #endregion
    }
}
