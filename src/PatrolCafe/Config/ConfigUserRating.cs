/*
 * Settings for the user rating prompt: a show period stored in seconds and a target quest id.
 */
using PatrolCafe.Config.Quests;
using System;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigUserRating : ScriptableObject
    {
        [SerializeField]
        private int _userRaitingShowPeriod;

        [SerializeField]
        private QuestIds _targetQuest;

        public int UserRaitingShowPeriod
        {
            get { return _userRaitingShowPeriod; }
            set { _userRaitingShowPeriod = value; }
        }
        public QuestIds TargetQuest
        {
            get { return _targetQuest; }
            set { _targetQuest = value; }
        }

        public TimeSpan UserRaitnigPeriodSpan
        {
            // Converts the stored seconds to a TimeSpan. For example, 3600 becomes one hour.
            get { return TimeSpan.FromSeconds(_userRaitingShowPeriod); }
        }
    }
}
