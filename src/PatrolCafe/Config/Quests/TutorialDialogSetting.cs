/*
 * Serializable entry pairing a tutorial dialog type with a DialogSetting; changes inside the
 * nested setting are passed up to this entry when it is read.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Serializable]
    public class TutorialDialogSetting : BaseChangable
    {
        [SerializeField]
        private DialogSetting _dialogSetting;

        [SerializeField]
        private TutorialDialogs _type;

        public DialogSetting DialogSetting
        {
            get
            {
                // A missing setting is created and flagged, so the check below at once moves that
                // flag up: the first read of an unset entry marks this entry changed.
                if (_dialogSetting == null)
                {
                    _dialogSetting = new DialogSetting();
                    _dialogSetting.SetChanged();
                }

                if (_dialogSetting.IsChanged)
                {
                    _dialogSetting.ResetChanged();
                    SetChanged();
                }

                return _dialogSetting;
            }
            set
            {
                if (ReferenceEquals(value, _dialogSetting))
                    return;

                _dialogSetting = value;
                SetChanged();
            }
        }

        public TutorialDialogs Type
        {
            get { return _type; }
            set
            {
                if (value == _type)
                    return;

                _type = value;
                SetChanged();
            }
        }
    }
}
