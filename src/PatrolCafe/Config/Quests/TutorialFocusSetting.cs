/*
 * Serializable focus setting keyed by a fader focus scale type, holding a scale and a finger flag
 * that starts true.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Serializable]
    public class TutorialFocusSetting : BaseChangable
    {
        [SerializeField]
        private TutorialFaderFocusScales _type;
        
        [SerializeField]
        private Single _scale;

        [SerializeField]
        private Boolean _showFinger = true;

        public TutorialFaderFocusScales Type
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
        
        public Single Scale
        {
            // A stored scale of zero or below reads as 1, so 0 or -2 give 1 while 0.5 stays 0.5.
            // The setter compares with the raw field, so writing 1 over a stored 0 still marks the
            // setting changed.
            get { return _scale > 0 ? _scale : 1; }
            set
            {
                if (value == _scale)
                    return;

                _scale = value;
                SetChanged();
            }
        }

        public Boolean ShowFinger
        {
            get { return _showFinger; }
            set
            {
                if (value == _showFinger)
                    return;

                _showFinger = value;
                SetChanged();
            }
        }
    }
}
