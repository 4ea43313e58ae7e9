/*
 * Serializable entry that ties a Girls value to a sprite; the girl is set only by the constructor
 * and is read-only afterwards, while the sprite can be reassigned.
 */
using System;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Serializable]
    public class GirlLevelSprite
    {
        [SerializeField]
        private Girls _girl;

        [SerializeField]
        private Sprite _sprite;

        #region ctor

        public GirlLevelSprite(Girls girl)
        {
            _girl = girl;
        }

        #endregion

        #region public

        public Girls Girl
        {
            get { return _girl; }
        }

        public Sprite Sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        #endregion
    }
}
