/*
 * Settings for a room-upgrade tutorial step, holding only dialog settings and focus-scale settings
 * keyed by enum type, each read through a lookup that creates a missing list on demand.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Туториал/Апгрейд комнаты")]
    public class ConfigQuestActionTutorialUpgradeRoom : BaseConfigQuestAction
    {
        [SerializeField]
        private List<TutorialDialogSetting> _tutorialDialogSettings;

        [SerializeField]
        private List<TutorialFocusSetting> _tutorialFocusScaleSettings;
            
        /// <summary>
        /// Returns an empty setting when no dialog of the given type is configured.
        /// </summary>
        public DialogSetting GetDialog(TutorialDialogs dialogType)
        {
            if (_tutorialDialogSettings == null)
                _tutorialDialogSettings = new List<TutorialDialogSetting>();

            var dialogSettings = _tutorialDialogSettings.FirstOrDefault(tds => tds.Type == dialogType);
            // The fallback DialogSetting is built fresh on each call and not stored, so edits made
            // to it are lost.
            return dialogSettings != null ? dialogSettings.DialogSetting : new DialogSetting();
        }

        public TutorialFocusSetting GetFocusScale(TutorialFaderFocusScales focusScaleType)
        {
            if (_tutorialFocusScaleSettings == null)
                _tutorialFocusScaleSettings = new List<TutorialFocusSetting>();

            // A missing focus type gives null, not a default.
            return _tutorialFocusScaleSettings.FirstOrDefault(tfss => tfss.Type == focusScaleType);
        }
    }
}
