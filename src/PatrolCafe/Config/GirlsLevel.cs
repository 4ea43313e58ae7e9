/*
 * One level entry holding the experience it requires; ConfigGirlsLevels indexes a list of these
 * entries.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Serializable]
    public class GirlsLevel
    {
        public int ExpRequired;

        public GirlsLevel(int expRequirement)
        {
            ExpRequired = expRequirement;
        }
    }
}
