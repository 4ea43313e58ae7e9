/*
 * Serializable pair of an eating animation type and a left-hand flag, set in the inspector or
 * through the constructor and exposed read-only.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace PatrolCafe.Cafe.Guests
{
    [Serializable]
    public class EatingSetting
    {
        /// <summary>
        /// FormerlySerializedAs makes Unity load data serialized under _recipeType into this field.
        /// </summary>
        [SerializeField, FormerlySerializedAs("_recipeType")]
        private EatingAnimationTypes _eatingAnimationType;
        [SerializeField]
        private bool _isLeftHand;

        public EatingSetting(EatingAnimationTypes eatingAnimationType, bool isLeft)
        {
            _eatingAnimationType = eatingAnimationType;
            _isLeftHand = isLeft;
        }

        public EatingAnimationTypes EatingAnimationType => _eatingAnimationType;

        public bool IsLeftHand => _isLeftHand;
    }
}
