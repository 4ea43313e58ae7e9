/*
 * Spawns the floating label shown after a table is cleaned. The start offset, travel distance,
 * lifetime and prefab are all read from the table config.
 */
using PatrolCafe.Config;

using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TableCleanRewardSpawner
    {
        private readonly ITableRewardsPlace _rewardsPlace;
        private readonly ConfigTables _configTables;
        
        public TableCleanRewardSpawner(ITableRewardsPlace rewardsPlace, ConfigTables configTables)
        {
            _rewardsPlace = rewardsPlace;
            _configTables = configTables;
        }

        public void Spawn(Vector3 position, int rewardAmount, Sprite sprite)
        {
            var parent = _rewardsPlace.Root;
            var distance = _configTables.CleanRewardDistance;
            var lifeTime = _configTables.CleanRewardLifeTime;
            var shiftY = _configTables.CleanRewardSpawnShiftY;
            var rewardPrefab = _configTables.RewardPrefab;
            
            // Both points lie along the root's up axis. With shiftY 0.5 and distance 2, the label
            // starts 0.5 above the position and ends 2.5 above it.
            var startPos = position + shiftY * parent.up;
            var endPos = startPos + distance * parent.up;

            // The label takes the root's rotation so it is oriented like its parent, and then Init
            // makes it animate toward the end point.
            var view = Object.Instantiate(rewardPrefab, startPos, parent.rotation, parent);
            view.Init(sprite, rewardAmount.ToString(), lifeTime, endPos);
        }
    }
}
