/*
 * Settings for a cooking tutorial step: a guest-following flag, two recipe slots, an extra guest
 * count, and three lists keyed by enum type. The lists hold action dialogs, dialog settings and
 * focus-scale settings. Scalar setters call SetChanged only when the value differs. Each list
 * lookup returns the first entry whose type matches, and the lookups differ in what they give when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Туториал/Готовка")]
    public class ConfigQuestActionTutorialCooking : BaseConfigQuestAction
    {
        [SerializeField]
        private bool _isFollowingGuest;

        [SerializeField]
        private List<ConfigQuestTutorialDialog> _dialogConfigs;

        [SerializeField]
        private List<TutorialDialogSetting> _tutorialDialogSettings;

        [SerializeField]
        private List<TutorialFocusSetting> _tutorialFocusScaleSettings;

        [SerializeField]
        private RecipeId[] _recipes;

        [SerializeField]
        private Int32 _additionalGuestsCount;

        public Boolean IsFollowingGuest
        {
            get { return _isFollowingGuest; }
            set
            {
                if (value == _isFollowingGuest)
                    return;

                _isFollowingGuest = value;
                SetChanged();
            }
        }

        public RecipeId[] Recipes
        {
            // Keeps exactly two slots: a null array, or one of any other length such as three, is
            // replaced by a new two-element array of default ids, dropping its contents without
            // calling SetChanged.
            get { return _recipes != null && _recipes.Length == 2 ? _recipes : (_recipes = new RecipeId[2]); }
        }

        public Int32 AdditionalGuestsCount
        {
            get { return _additionalGuestsCount; }
            set
            {
                if (value == _additionalGuestsCount)
                    return;

                _additionalGuestsCount = value;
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
            // Matches by dialog type and takes the first hit; with none it logs an error and
            // returns null, so callers must check the result.
            var dialogConfig = _dialogConfigs.FirstOrDefault(d => d.DialogType == dialogType);
            if (dialogConfig == null)
            {
                Debug.LogError($"Can not find any ConfigDialogAction wich associated with {dialogType} dialog type");
                return null;
            }

            return dialogConfig.DialogConfig;
        }

        /// <summary>
        /// Creates the list when it is null, and returns an empty setting when there is no entry
        /// of that type.
        /// </summary>
        public DialogSetting GetDialog(TutorialDialogs dialogType)
        {
            if (_tutorialDialogSettings == null)
                _tutorialDialogSettings = new List<TutorialDialogSetting>();

            var dialogSettings = _tutorialDialogSettings.FirstOrDefault(tds => tds.Type == dialogType);
            // Only the first entry of a type counts; the fallback is a new DialogSetting on each
            // call and is never added to the list, so changes made to it are lost.
            return dialogSettings != null ? dialogSettings.DialogSetting : new DialogSetting();
        }

        public TutorialFocusSetting GetTutorialFocusSetting(TutorialFaderFocusScales focusScaleType)
        {
            if (_tutorialFocusScaleSettings == null)
                _tutorialFocusScaleSettings = new List<TutorialFocusSetting>();

            // A missing type gives null here, not a default, and creating the empty list above
            // does not mark the config changed.
            return _tutorialFocusScaleSettings.FirstOrDefault(tfss => tfss.Type == focusScaleType);
        }
    }
}
