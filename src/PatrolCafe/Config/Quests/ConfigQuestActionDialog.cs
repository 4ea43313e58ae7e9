/*
 * Quest action config holding a list of dialog lines. Each line is a DialogSetting with a sprite
 * type, a provider type, a localization key and a side flag. Its setters skip equal values before
 * calling SetChanged. A line counts as empty when it has no sprite or no key.
 */
using System;
using System.Collections.Generic;
using ModestTree;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Диалог")]
    public class ConfigQuestActionDialog : BaseConfigQuestAction
    {
        [SerializeField]
        private List<DialogSetting> _dialogSettings;

        public List<DialogSetting> DialogSettings
        {
            // Creates and stores an empty list on first read when none is serialized, so callers
            // never see null.
            get
            {
                if (_dialogSettings == null)
                {
                    _dialogSettings = new List<DialogSetting>();
                }
                return _dialogSettings;
            }
            set
            {
                // Always marks the config as changed, even when the same list is assigned again.
                _dialogSettings = value;
                SetChanged();
            }
        }
    }

    [Serializable]
    public class DialogSetting: BaseChangable
    {
        [SerializeField]
        private DialogSprites _dialogSpriteType;
        [SerializeField]
        private DialogProviderTypes _dialogProviderType;
        [SerializeField]
        private string _localizationKey;
        [SerializeField]
        private bool _isLeft;

        public DialogSprites DialogSpriteType
        {
            get => _dialogSpriteType;
            set
            {
                if(value == _dialogSpriteType)
                    return;
                _dialogSpriteType = value;
                SetChanged();
            }
        }

        public DialogProviderTypes DialogProviderType
        {
            get => _dialogProviderType;
            set
            {
                if(value == _dialogProviderType)
                    return;
                _dialogProviderType = value;
                SetChanged();
            }
        }

        public string LocalizationKey
        {
            // A null key reads as an empty string, but the setter compares against the raw field,
            // so assigning "" over null still counts as a change.
            get => _localizationKey ?? string.Empty;
            set
            {
                if(value == _localizationKey)
                    return;
                _localizationKey = value;
                SetChanged();
            }
        }

        public bool IsLeft
        {
            get => _isLeft;
            set
            {
                if(value == _isLeft)
                    return;
                _isLeft = value;
                SetChanged();
            }
        }

        public bool IsEmpty => DialogSpriteType == DialogSprites.None || LocalizationKey.IsEmpty();
    }
}
