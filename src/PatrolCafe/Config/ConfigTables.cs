/*
 * Table cleaning settings: required taps, reward lifetime and placement, effect lookup by clean
 * type, and weighted lists for clean rewards and magic ingredient rewards, picked with the
 * RandomElement extension using each entry's Weight.
 */
using System.Collections.Generic;
using DRARITEC.Generic.Extensions;
using PatrolCafe.Cafe.Tables;
using UnityEngine;
using System.Linq;

namespace PatrolCafe.Config
{
    public class ConfigTables : ScriptableObject
    {
        public float PauseBeforeBubble;
        public int TapsRequired;
        public float CleanRewardLifeTime;
        public float CleanRewardDistance;
        public float CleanRewardSpawnShiftY;
        public List<TableCleanFxSettings> CleanFxSettings;
        public TableCleanRewardView RewardPrefab;
        public List<TableCleanRewardInfo> CleanRewardInfos;
        public List<MagicIngredientRewardInfo> MagicIngredientRewardWeights;

        #region public

        public TableCleanFx GetFxByCleanType(TableCleanTypes cleanType)
        {
            // The first matching entry wins, and an unknown clean type gives null instead of
            // throwing.
            var fxSettings = CleanFxSettings.FirstOrDefault(x => x.CleanType == cleanType);

            return fxSettings == null ? null : fxSettings.Fx;
        }

        public TableCleanRewardInfo GetCleanReward()
        {
            // Weighted pick by each entry's Weight through RandomElement; what happens on an empty
            // list depends on that extension.
            return CleanRewardInfos.RandomElement(x => x.Weight);
        }

        public IngredientId GetRewardMagicIngredientId()
        {
            // Uses the same weighted pick, then returns only the chosen entry's ingredient id.
            var magicIngredient = MagicIngredientRewardWeights.RandomElement(x => x.Weight);

            return magicIngredient.MagicIngredientId;
        }

        #endregion
    }
}
