/*
 * Tutorial asset built on ConfigChangable. It holds a quest dialog config and a list of
 * focus-scale settings. The dialog setter raises the changed flag only when the assigned value
 * differs from the current one.
 */
using PatrolCafe.Config.Quests;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigLackIngredientsTutorial : ConfigChangable
    {
        #region fields

        [SerializeField]
        private ConfigQuestTutorialDialog _questActionDialogConfig;

        [SerializeField]
        private List<TutorialFocusSetting> _tutorialFocusScaleSettings = new List<TutorialFocusSetting>();

        #endregion

        #region public

        public ConfigQuestTutorialDialog QuestActionDialogConfig
        {
            get { return _questActionDialogConfig; }
            set
            {
                // Assigning an equal value returns early, so IsChanged is not raised.
                if (value == _questActionDialogConfig)
                {
                    return;
                }

                _questActionDialogConfig = value;
                SetChanged();
            }
        }

        public TutorialFocusSetting GetFocusScale(TutorialFaderFocusScales focusScaleType)
        {
            // Guards against a null list that might come from serialized data; replacing it here
            // does not mark the asset changed.
            if (_tutorialFocusScaleSettings == null)
            {
                _tutorialFocusScaleSettings = new List<TutorialFocusSetting>();
            }

            // Returns the first setting with this type, or the type's default when none matches.
            var setting = _tutorialFocusScaleSettings.FirstOrDefault(tfss => tfss.Type == focusScaleType);

            return setting;
        }
        #endregion
    }
}
