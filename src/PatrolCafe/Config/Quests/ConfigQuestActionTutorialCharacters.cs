/*
 * Tutorial quest action config holding focus-scale settings, dialog configs keyed by dialog type,
 * and an array of awaited ingredient entries that is sized 3 for a new object. Both lookups return
 * the first entry that matches the requested type.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests {
    [Display(true, "Туториал/Магическая готовка на кухне")]
    public class ConfigQuestActionTutorialCharacters : BaseConfigQuestAction {
        [SerializeField]
        private List<TutorialFocusSetting> _tutorialFocusScaleSettings;
        [SerializeField]
        private List<ConfigQuestTutorialDialog> _dialogConfigs;
        [SerializeField]
        private ConfigQuestTutorialIngredientDialog[] _awaitedIngredientIds = new ConfigQuestTutorialIngredientDialog[3];

        public List<ConfigQuestTutorialDialog> DialogConfigs
        {
            get => _dialogConfigs;
            set
            {
                // Compares list references, so assigning an edited copy counts as a change while
                // reassigning the same list does not.
                if(value == _dialogConfigs)
                    return;
                _dialogConfigs = value;
                SetChanged();
            }
        }

        public ConfigQuestTutorialIngredientDialog[] AwaitedIngredientIds => _awaitedIngredientIds;

        public ConfigQuestActionDialog GetConfigDialogAction(TutorialDialogs dialogType)
        {
            // _dialogConfigs must be assigned before this call; a dialog type with no entry logs
            // an error and returns null.
            var configDialog = _dialogConfigs.FirstOrDefault(d => d.DialogType == dialogType);
            if (configDialog == null)
            {
                Debug.LogError($"Can not find any ConfigDialogAction wich associated with {dialogType} dialog type");
                return null;
            }

            return configDialog.DialogConfig;
        }
        
        public TutorialFocusSetting GetTutorialFocusSetting(TutorialFaderFocusScales focusScaleType)
        {
            // The focus list is created on demand, so a missing setting yields null rather than an
            // exception.
            if (_tutorialFocusScaleSettings == null)
            {
                _tutorialFocusScaleSettings = new List<TutorialFocusSetting>();
            }

            return _tutorialFocusScaleSettings.FirstOrDefault(tfss => tfss.Type == focusScaleType);
        }
    }
}
