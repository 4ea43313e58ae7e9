/*
 * Serializable record that pairs a Characters value with an icon sprite and a CharacterView
 * prefab; its properties read and write the fields with no checks.
 */
using System;
using PatrolCafe.Chars;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Serializable]
    public class CharacterSetting
    {
        #region fields

        /// <summary>
        /// SerializeField lets Unity store these private fields in the asset while the public
        /// surface stays the properties below.
        /// </summary>
        [SerializeField]
        private Characters _character;

        [SerializeField]
        private Sprite _characterIcon;

        [SerializeField]
        private CharacterView _prefabCharacterView;

        #endregion

        #region public

        public Characters Character
        {
            get { return _character; }
            set { _character = value; }
        }

        public Sprite CharacterIcon
        {
            get { return _characterIcon; }
            set { _characterIcon = value; }
        }

        public CharacterView PrefabCharacterView
        {
            get { return _prefabCharacterView; }
            set { _prefabCharacterView = value; }
        }

        #endregion
    }
}
