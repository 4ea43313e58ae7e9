/*
 * Serializable entry that ties a DialogSprites type to a sprite; the type is set only by the
 * constructor and is read-only afterwards, while the sprite can be reassigned.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Serializable]
    public class DialogSpriteSetting
    {
        [SerializeField]
        private DialogSprites _type;

        [SerializeField]
        private Sprite _sprite;

        #region ctor

        public DialogSpriteSetting(DialogSprites type)
        {
            _type = type;
        }

        #endregion

        #region public

        public DialogSprites Type
        {
            get { return _type; }
        }

        public Sprite Sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        #endregion
    }
}
