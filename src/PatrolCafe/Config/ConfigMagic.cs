/*
 * Holds per-girl magic data in a ScriptableObject: base timing entries, per-level timing entries,
 * localization name keys and icon prefabs, each looked up by girl. GetTotalSpan adds a girl's base
 * span to the span of every level up to the requested one, so the total grows with level. The name
 * lookup throws when a girl has no entry. The icon lookup instead creates, stores and returns a
 * new entry with no icon assigned.
 */
using PatrolCafe.Config.Attributes;
using PatrolCafe.Config.Quests;
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Magic;
using UnityEngine;

namespace PatrolCafe.Config {
    public class ConfigMagic : ScriptableObject {
        public QuestIds OpenQuestId;

        public List<MagicIcon> Icons;

        public List<MagicInfo> Base;
        public List<MagicLevel> Levels = new List<MagicLevel>();

        public List<MagicNameDescription> NameLocKeys = new List<MagicNameDescription>();

        /// <summary>
        /// Adds one base entry and one name-key entry for each Girls value except None, so a new
        /// asset starts with a slot per girl.
        /// </summary>
        public ConfigMagic()
        {
            Base = new List<MagicInfo>();
            foreach (Girls girl in Enum.GetValues(typeof(Girls)))
            {
                if(girl == Girls.None) continue;
                Base.Add(new MagicInfo { Girl = girl });
                NameLocKeys.Add(new MagicNameDescription(){Girl = girl});
            }
        }

        /// <summary>
        /// Sums the base span and the spans of levels 1 through level, reading level i from
        /// Levels[i - 1]. For example, level 2 gives Base + Levels[0] + Levels[1], and level 0
        /// gives only Base. First throws if the girl has no entry, and Levels must hold at least
        /// level items.
        /// </summary>
        public TimeSpan GetTotalSpan(Girls girl, MagicRecord record, int level = 1)
        {
            var firstSpan = Base.First(x => x.Girl == girl).GetSpan(record);
            var levelsSpan = TimeSpan.Zero;
            for (var i = 1; i <= level; i++)
            {
                var levelInfo = Levels[i - 1].MagicInfo.First(x => x.Girl == girl);
                levelsSpan += levelInfo.GetSpan(record);
            }

            return firstSpan + levelsSpan;
        }

        public string GetMagicNameLocKey(Girls girl)
        {
            var magicDesc = NameLocKeys.FirstOrDefault(x => x.Girl == girl);
            if (magicDesc == null)
            {
                throw new UnityException($"Looks like there is no magic description in magic config for {girl}. Try check that one out.");
            }
            return magicDesc.MagicNameLocKey;
        }

        public MagicIcon GetMagicIconPrefab(Girls girl)
        {
            var icon = Icons.FirstOrDefault(i => i.Girl == girl);
            if (icon == null)
            {
                icon = new MagicIcon(girl);
                Icons.Add(icon);
            }
            return icon;
        }
    }
    
    [Serializable]
    public class MagicIcon
    {
        public Girls Girl;
        public GameObject Icon;

        public MagicIcon(Girls girl)
        {
            Girl = girl;
        }
    }

    [Serializable]
    public class MagicIngredientGiftIcon
    {
        public IngredientId IngredientId;
        public Sprite Icon;

        public MagicIngredientGiftIcon(IngredientId id) {
            this.IngredientId = id;
        }
    }
}
