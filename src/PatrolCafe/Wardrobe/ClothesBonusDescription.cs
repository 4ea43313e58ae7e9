/*
 * Serializable pair of a bonus type and the localization key for its text, editable in the
 * inspector and through setters.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    [Serializable]
    public class ClothesBonusDescription
    {
        [SerializeField]
        ClothesBonusTypes _type;
        [SerializeField]
        string _bonusLocKey;

        public ClothesBonusDescription()
        {
            _type = ClothesBonusTypes.None;
            _bonusLocKey = string.Empty;
        }

        /// <summary>
        /// Sets only the type; the key starts empty, as in the parameterless constructor, and is
        /// filled in through BonusLocKey.
        /// </summary>
        public ClothesBonusDescription(ClothesBonusTypes bonusType)
        {
            _type = bonusType;
            _bonusLocKey = string.Empty;
        }

        public ClothesBonusTypes Type
        {
            get => _type;
            set => _type = value;
        }
        public string BonusLocKey
        {
            get => _bonusLocKey;
            set => _bonusLocKey = value;
        }
    }
}
