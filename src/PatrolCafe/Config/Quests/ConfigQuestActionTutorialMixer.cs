/*
 * Settings for a tutorial step on the mixer: fader durations for the divider, bowl and indicator,
 * plus lists of tutorial dialogs and focus-scale settings keyed by enum type. Float setters
 * compare with == and call SetChanged only on a difference, while the dialog list setter compares
 * by reference. Each lookup scans a list for the first entry of the requested type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Туториал/Миксер")]
    public class ConfigQuestActionTutorialMixer : BaseConfigQuestAction
    {
        [SerializeField]
        private List<TutorialFocusSetting> _tutorialFocusScaleSettings;

        [SerializeField]
        private List<ConfigQuestTutorialDialog> _dialogConfigs;

        /// <summary>
        /// The three durations take any float; nothing here checks for zero or negative values.
        /// </summary>
        [SerializeField]
        private Single _faderDividerDuration;

        [SerializeField]
        private Single _faderBowlDuration;

        [SerializeField]
        private Single _faderIndicatorDuration;

        public Single FaderIndicatorDuration
        {
            get { return _faderIndicatorDuration; }
            set
            {
                if (value == _faderIndicatorDuration)
                    return;

                _faderIndicatorDuration = value;
                SetChanged();
            }
        }

        public Single FaderDividerDuration
        {
            get { return _faderDividerDuration; }
            set
            {
                if (value == _faderDividerDuration)
                    return;

                _faderDividerDuration = value;
                SetChanged();
            }
        }

        public Single FaderBowlDuration
        {
            get { return _faderBowlDuration; }
            set
            {
                if (value == _faderBowlDuration)
                    return;

                _faderBowlDuration = value;
                SetChanged();
            }
        }
        
        public List<ConfigQuestTutorialDialog> DialogConfigs
        {
            get { return _dialogConfigs; }
            set
            {
                // Assigning the same list instance does nothing; a new instance marks the config
                // changed even when its entries are identical.
                if (ReferenceEquals(value, _dialogConfigs))
                    return;

                _dialogConfigs = value;
                SetChanged();
            }
        }

        public ConfigQuestActionDialog GetConfigDialogAction(TutorialDialogs dialogType)
        {
            // No match logs an error and gives null instead of a default dialog.
            var dialogConfig = _dialogConfigs.FirstOrDefault(d => d.DialogType == dialogType);
            if (dialogConfig == null)
            {
                Debug.LogError($"Can not find any ConfigDialogAction wich associated with {dialogType} dialog type");
                return null;
            }

            return dialogConfig.DialogConfig;
        }

        public TutorialFocusSetting GetTutorialFocusSetting(TutorialFaderFocusScales focusScaleType)
        {
            // An empty list is created when none was serialized, without flagging a change, so the
            // lookup then returns null.
            if (_tutorialFocusScaleSettings == null)
                _tutorialFocusScaleSettings = new List<TutorialFocusSetting>();

            return _tutorialFocusScaleSettings.FirstOrDefault(tfss => tfss.Type == focusScaleType);
        }
    }
}
