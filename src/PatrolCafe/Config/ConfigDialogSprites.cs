/*
 * Maps DialogSprites values to sprites for IDialogSpriteProvider callers, keeping the entries in a
 * serialized list that is searched linearly.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Linq;

namespace PatrolCafe.Config
{
    public class ConfigDialogSprites: UnityEngine.ScriptableObject, IDialogSpriteProvider
    {
        [SerializeField]
        private List<DialogSpriteSetting> _dialogSpriteSettings;

        #region public

        public List<DialogSpriteSetting> DialogSpriteSettings
        {
            get { return _dialogSpriteSettings ?? (_dialogSpriteSettings = new List<DialogSpriteSetting>()); }
        }

        public Sprite GetSprite(DialogSprites dialogSprite)
        {
            // Reads the raw field instead of DialogSpriteSettings, so no lazy creation happens
            // here; the first entry with a matching Type wins, and a miss returns null.
            var setting = _dialogSpriteSettings.FirstOrDefault(dss => dss.Type == dialogSprite);

            return setting != null ? setting.Sprite : null;
        }

        #endregion
    }
}
