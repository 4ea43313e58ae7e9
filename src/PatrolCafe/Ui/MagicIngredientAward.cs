/*
 * Pairs an ingredient with a count for the award window; AwardWindowModel builds one from config,
 * and it is read-only after construction.
 */
using System;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Ui
{
    [Serializable]
    public class MagicIngredientAward
    {
        [SerializeField]
        private int _count;
        [SerializeField]
        private Ingredient _ingredient;

        public MagicIngredientAward(Ingredient ingredient, int count)
        {
            _ingredient = ingredient;
            _count = count;
        }

        public int Count => _count;
        public Ingredient Ingredient => _ingredient;
    }
}
