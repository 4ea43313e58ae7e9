/*
 * Serializable inspector entry that pairs an ingredient id with its icon sprite and colour
 * gradient, exposed through read-write properties so code can fill entries too.
 */
using System;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    [Serializable]
    public class MixerIngredientData
    {
        [SerializeField]
        private IngredientId _ingredientId;

        [SerializeField]
        private Sprite _icon;

        [SerializeField]
        private Gradient _ingredientGradient;

        public IngredientId IngredientId
        {
            get => _ingredientId;
            set => _ingredientId = value;
        }

        public Sprite Icon
        {
            get => _icon;
            set => _icon = value;
        }

        public Gradient IngredientGradient
        {
            get => _ingredientGradient;
            set => _ingredientGradient = value;
        }
    }
}
