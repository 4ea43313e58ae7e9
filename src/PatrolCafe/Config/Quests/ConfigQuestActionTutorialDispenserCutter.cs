/*
 * Settings for a tutorial step on the dispenser and cutter: fader durations for the catcher,
 * ingredient and indicator, an extra drag value, an extra guest count, and lists of tutorial
 * dialogs and focus-scale settings keyed by enum type. Each float setter compares with == before
 * calling SetChanged, so assigning the current value leaves the change flag alone. Because NaN
 * never equals itself, assigning NaN flags a change every time. Dialog and focus lookups search
 * their lists by type and return the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Туториал/Дозатор и фрукторезка")]
    public class ConfigQuestActionTutorialDispenserCutter : BaseConfigQuestAction
    {
        [SerializeField]
        private List<TutorialDialogSetting> _tutorialDialogSettings;

        [SerializeField]
        private List<TutorialFocusSetting> _tutorialFocusScaleSettings;

        [SerializeField]
        private List<ConfigQuestTutorialDialog> _dialogConfigs;

        [SerializeField]
        private Int32 _additionalGuestsCount;

        /// <summary>
        /// Durations are plain floats with no range check; any value, including zero or a negative
        /// one, is stored.
        /// </summary>
        [SerializeField]
        private Single _faderCatcherDuration;

        [SerializeField]
        private Single _faderIngredientDuration;

        [SerializeField]
        private Single _faderIndicatorDuration;

        [SerializeField]
        private Single _additionalDrag;

        public Single FaderCatcherDuration
        {
            get { return _faderCatcherDuration; }
            set
            {
                if (value == _faderCatcherDuration)
                    return;

                _faderCatcherDuration = value;
                SetChanged();
            }
        }

        public Single FaderIngredientDuration
        {
            get { return _faderIngredientDuration; }
            set
            {
                if (value == _faderIngredientDuration)
                    return;

                _faderIngredientDuration = value;
                SetChanged();
            }
        }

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

        public Single AdditionalDrag
        {
            get { return _additionalDrag; }
            set
            {
                if (value == _additionalDrag)
                    return;

                _additionalDrag = value;
                SetChanged();
            }
        }

        /// <summary>
        /// Compared by reference: a different list with equal contents still counts as a change.
        /// </summary>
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
            // The first entry whose type matches wins; with no match an error is logged and null
            // is returned.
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
            // An unset list becomes empty without marking the config changed, so a lookup before
            // any data exists returns null.
            if (_tutorialFocusScaleSettings == null)
                _tutorialFocusScaleSettings = new List<TutorialFocusSetting>();

            return _tutorialFocusScaleSettings.FirstOrDefault(tfss => tfss.Type == focusScaleType);
        }
    }
}
