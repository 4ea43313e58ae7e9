/*
 * Serializable pair of an ingredient id and its count. Count has a public setter with no checks;
 * the bounds are kept by MagicIngredientsProgress.
 */
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    [System.Serializable]
    public class MagicIngredientProgress
    {
        [SerializeField] private IngredientId _ingredientId;
        [SerializeField] private int _count;

        public MagicIngredientProgress(IngredientId id, int count)
        {
            _ingredientId = id;
            Count = count;
        }

        public IngredientId IngredientId => _ingredientId;

        public int Count
        {
            get => _count;
            set => _count = value;
        }
    }
}
