/*
 * Serializable pair of a bonus type and an integer value, editable in the Unity inspector and
 * through setters; a new instance starts as None with value 0.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    [Serializable]
    public class ClothesBonus
    {
        [SerializeField]
        ClothesBonusTypes _bonusType;
        [SerializeField]
        int _value;

        public ClothesBonus()
        {
            _bonusType = ClothesBonusTypes.None;
            _value = 0;
        }

        public ClothesBonusTypes BonusType {
            get => _bonusType;
            set => _bonusType = value;
        }
        public int Value {
            get => _value;
            set => _value = value;
        }
    }
}
