/*
 * Asset that holds the list of CharacterSetting entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigCharacters : UnityEngine.ScriptableObject
    {
        [SerializeField]
        private List<CharacterSetting> _settings;

        #region public

        public List<CharacterSetting> Settings
        {
            // Creates the list lazily when the field is null, so callers can add to Settings
            // without a null check.
            get { return _settings ?? (_settings = new List<CharacterSetting>()); }
        }

        #endregion
    }
}
