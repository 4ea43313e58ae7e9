/*
 * Serializable inspector entry that pairs a magic ingredient id with an integer weight. The
 * constructor sets only the id, so the weight starts at zero until it is set.
 */
using System;

using PatrolCafe.Config;

using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    [Serializable]
    public class MagicIngredientRewardInfo
    {
        [SerializeField] private IngredientId _magicIngredientId;
        [SerializeField] private int _weight;

        public MagicIngredientRewardInfo(IngredientId id)
        {
            _magicIngredientId = id;
        }

        public IngredientId MagicIngredientId
        {
            get => _magicIngredientId;
            set => _magicIngredientId = value;
        }

        public int Weight
        {
            get => _weight;
            set => _weight = value;
        }
    }
}
