/*
 * Serializable inspector entry for one possible table cleaning reward: its kind, an integer weight
 * and the amount it grants. The constructor sets only the kind, so the weight and the amount both
 * start at zero.
 */
using System;

using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    [Serializable]
    public class TableCleanRewardInfo
    {
        [SerializeField] private TableCleanRewardTypes _rewardType;
        [SerializeField] private int _weight;
        [SerializeField] private int _rewardAmount;
        
        public TableCleanRewardInfo(TableCleanRewardTypes rewardType)
        {
            _rewardType = rewardType;
        }

        public TableCleanRewardTypes RewardType
        {
            get => _rewardType;
            set => _rewardType = value;
        }

        public int Weight
        {
            get => _weight;
            set => _weight = value;
        }

        public int RewardAmount
        {
            get => _rewardAmount;
            set => _rewardAmount = value;
        }
    }
}
