/*
 * Config for a tutorial quest action. It holds a guest-following flag, focus-scale settings, a
 * fader duration, dialog configs keyed by dialog type, and an ingredient id with a count to add.
 * The setters skip equal values and call SetChanged only on real edits. The dialog and focus
 * lookups each return the first entry that matches the requested type.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests {
    [Display(true, "Туториал/Магическая готовка до кухни")]
    public class ConfigQuestActionTutorialCharactersCafe : BaseConfigQuestAction {
        [SerializeField]
        private bool _isFollowingGuest;
        [SerializeField]
        private List<TutorialFocusSetting> _tutorialFocusScaleSettings;
        [SerializeField]
        private float _faderDuration;
        [SerializeField]
        private  List<ConfigQuestTutorialDialog> _dialogConfigs;
        [SerializeField]
        private IngredientId _addIngredientId;
        [SerializeField]
        private int _addIngredientIdCount;

        public List<ConfigQuestTutorialDialog> DialogConfigs
        {
            get => _dialogConfigs;
            set
            {
                // Compares list references, so only assigning a different list object marks a
                // change.
                if(value == _dialogConfigs)
                    return;
                _dialogConfigs = value;
                SetChanged();
            }
        }

        public IngredientId AddIngredientId
        {
            get => _addIngredientId;
            set
            {
                if(value == _addIngredientId)
                    return;
                _addIngredientId = value;
                SetChanged();
            }
        }

        public int AddIngredientIdCount
        {
            get => _addIngredientIdCount;
            set
            {
                if(value == _addIngredientIdCount)
                    return;
                _addIngredientIdCount = value;
                SetChanged();
            }
        }

        public float FaderDuration
        {
            get => _faderDuration;
            set
            {
                // Uses exact float comparison, so any tiny difference counts as a change.
                if(value == _faderDuration)
                    return;
                _faderDuration = value;
                SetChanged();
            }
        }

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
