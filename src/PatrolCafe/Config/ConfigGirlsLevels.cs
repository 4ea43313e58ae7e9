/*
 * Girl level data: one sprite per girl, a flat ExpReward and a list of levels whose ExpRequired
 * values are looked up by a one-based level number.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigGirlsLevels : ScriptableObject
    {
        public int ExpReward = 10;

        [SerializeField]
        private List<GirlLevelSprite> _girlLevelSprites = new List<GirlLevelSprite>();

        public List<GirlsLevel> GirlLevels = new List<GirlsLevel>();

        public Sprite GetGirlSprite(Girls girl)
        {
            var levelSprite = _girlLevelSprites.FirstOrDefault(gls => gls.Girl == girl);
            if (levelSprite == null)
            {
                // A girl without a sprite logs an error and returns null instead of throwing.
                Debug.LogErrorFormat("There is no sprite for girl {0}", girl.ToString());
                return null;
            }

            return levelSprite.Sprite;
        }

        public bool IsLastLevel(int level)
        {
            // Levels are one-based: with 3 entries, level 4 gives 3 >= 3 and counts as last, while
            // level 3 gives 2 >= 3 and does not.
            return level - 1 >= GirlLevels.Count;
        }

        public int GetRequiredExp(int level)
        {
            // Level 1 reads index 0; a level of 0, or one more than Count, throws
            // ArgumentOutOfRangeException, so callers check IsLastLevel first.
            return GirlLevels[level - 1].ExpRequired;
        }
    }
}
