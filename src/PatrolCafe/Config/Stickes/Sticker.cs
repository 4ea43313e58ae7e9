/*
 * Serializable sticker that ties a sprite to one girl, exposed through plain properties over its
 * serialized fields.
 */
using System;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Config.Stickes
{
    [Serializable]
    public class Sticker
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private Girls _girl;

        public Sprite Sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }
        public Girls Girl
        {
            get => _girl;
            set => _girl = value;
        }
    }
}
