/*
 * Serializable pairing of an action dialog config with the tutorial dialog type that the tutorial
 * actions' GetConfigDialogAction methods search by.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Serializable]
    public class ConfigQuestTutorialDialog
    {
        [SerializeField]
        private ConfigQuestActionDialog _dialogConfig;

        [SerializeField]
        private TutorialDialogs _dialogType;

        /// <summary>
        /// Fields are set only here or by serialization; with no setters, the pair has no change
        /// tracking.
        /// </summary>
        public ConfigQuestTutorialDialog(ConfigQuestActionDialog dialogConfig, TutorialDialogs dialogType)
        {
            _dialogConfig = dialogConfig;
            _dialogType = dialogType;
        }

        public ConfigQuestActionDialog DialogConfig { get { return _dialogConfig; } }
        public TutorialDialogs DialogType { get { return _dialogType; } }
    }
}
