/*
 * Settings for a tutorial step on the freezer: an indicator fader duration, a blink count and
 * blink interval, and lists of tutorial dialogs and focus-scale settings keyed by enum type.
 * Setters call SetChanged only when the new value differs from the stored one, comparing numbers
 * by value and the dialog list by reference. The two lookups return the first list entry of the
 * requested type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Туториал/Мороженица")]
    public class ConfigQuestActionTutorialFreezer : BaseConfigQuestAction
    {
        [SerializeField]
        private List<TutorialFocusSetting> _tutorialFocusScaleSettings;

        [SerializeField]
        private List<ConfigQuestTutorialDialog> _dialogConfigs;

        [SerializeField]
        private Single _faderIndicatorDuration;

        [SerializeField]
        private Int32 _blinkTimes;

        [SerializeField]
        private Single _blinkInterval;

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

        /// <summary>
        /// Any Int32 is stored, zero and negative counts included; no clamping happens here.
        /// </summary>
        public Int32 BlinkTimes
        {
            get { return _blinkTimes; }
            set
            {
                if (value == _blinkTimes)
                    return;

                _blinkTimes = value;
                SetChanged();
            }
        }

        public Single BlinkInterval
        {
            get { return _blinkInterval; }
            set
            {
                if (value == _blinkInterval)
                    return;

                _blinkInterval = value;
                SetChanged();
            }
        }

        public List<ConfigQuestTutorialDialog> DialogConfigs
        {
            get { return _dialogConfigs; }
            set
            {
                if (ReferenceEquals(value, _dialogConfigs))
                    return;

                _dialogConfigs = value;
                SetChanged();
            }
        }

        public ConfigQuestActionDialog GetConfigDialogAction(TutorialDialogs dialogType)
        {
            // Returns the action dialog of the first entry with this type, or logs an error and
            // returns null when there is none.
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
            // Creating the missing list does not call SetChanged; an absent type yields null,
            // which callers must handle.
            if (_tutorialFocusScaleSettings == null)
                _tutorialFocusScaleSettings = new List<TutorialFocusSetting>();

            return _tutorialFocusScaleSettings.FirstOrDefault(tfss => tfss.Type == focusScaleType);
        }
    }
}
