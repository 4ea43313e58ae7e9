/*
 * Settings for a tutorial step that unlocks a room: the room type, a move-to-mark flag, and lists
 * of dialog settings and focus-scale settings keyed by enum type. Setters flag a change only when
 * the value differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Туториал/Разблокировка комнаты")]
    public class ConfigQuestActionTutorialRoomUnlock : BaseConfigQuestAction
    {
        [SerializeField]
        private Boolean _isMoveToMark;
        
        [SerializeField]
        private RoomTypes _roomType;

        [SerializeField]
        private List<TutorialDialogSetting> _tutorialDialogSettings;

        [SerializeField]
        private List<TutorialFocusSetting> _tutorialFocusScaleSettings;

        public RoomTypes RoomType
        {
            get { return _roomType; }
            set
            {
                if (value == _roomType)
                    return;

                _roomType = value;
                SetChanged();
            }
        }

        public Boolean IsMoveToMark
        {
            get { return _isMoveToMark; }
            set
            {
                if (value == _isMoveToMark)
                    return;

                _isMoveToMark = value;
                SetChanged();
            }
        }
        
        /// <summary>
        /// A missing dialog type gives an empty setting.
        /// </summary>
        public DialogSetting GetDialog(TutorialDialogs dialogType)
        {
            // An unset list is created empty here without calling SetChanged, so the lookup falls
            // through to the default.
            if (_tutorialDialogSettings == null)
                _tutorialDialogSettings = new List<TutorialDialogSetting>();

            var dialogSettings = _tutorialDialogSettings.FirstOrDefault(tds => tds.Type == dialogType);
            // Only the first entry of a type is used, and the default built for a missing type is
            // never stored in the list.
            return dialogSettings != null ? dialogSettings.DialogSetting : new DialogSetting();
        }
        
        public TutorialFocusSetting GetTutorialFocusSetting(TutorialFaderFocusScales focusScaleType)
        {
            if (_tutorialFocusScaleSettings == null)
                _tutorialFocusScaleSettings = new List<TutorialFocusSetting>();

            // Unlike GetDialog, a missing focus type returns null rather than a default.
            return _tutorialFocusScaleSettings.FirstOrDefault(tfss => tfss.Type == focusScaleType);
        }
    }
}
