/*
 * Serializable level holding one MagicInfo per Girls enum value except None. The entries are
 * created in Enum.GetValues order, and their timings start at 0.
 */
using System;
using System.Collections.Generic;
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Magic
{
    [Serializable]
    public class MagicLevel
    {
        public MagicLevel()
        {
            MagicInfo = new List<MagicInfo>();
            var girlsValues = Enum.GetValues(typeof(Girls));
            for (int i = 0; i < girlsValues.Length; i++)
            {
                var girl = (Girls) girlsValues.GetValue(i);
                // None is skipped, so the list has one fewer entry than the enum has values.
                if (girl == Girls.None)
                {
                    continue;
                }
                MagicInfo.Add(new MagicInfo {Girl = girl});
            }
        }
        public List<MagicInfo> MagicInfo;
    }
}
