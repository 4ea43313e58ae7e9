/*
 * Saved stock of magic ingredients. Entries are created on first access with a count of
 * DefaultCount, so every read or write first goes through GetMagicIngredient. Adding rejects
 * non-positive amounts with a log, while subtracting throws on a bad amount or a shortage.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class MagicIngredientsProgress : BaseProgressPart
    {
        private const int DefaultCount = 2;
        [SerializeField] private List<MagicIngredientProgress> _magicIngredients;

        public int GetIngredientsCount(IngredientId id)
        {
            // Even a read creates a missing entry with DefaultCount and marks the part changed.
            var ingredient = GetMagicIngredient(id);
            return ingredient.Count;
        }

        public void AddIngredients(IngredientId id, int addCount)
        {
            if (addCount <= 0)
            {
                Debug.LogError($"Trying to add to ingredient {addCount} value!");
                return;
            }

            var ingredient = GetMagicIngredient(id);
            ingredient.Count += addCount;
            IsChanged = true;
        }

        public void SubtractIngredients(IngredientId id, int subCount)
        {
            // Unlike AddIngredients, a bad amount here throws instead of being logged and ignored.
            if (subCount <= 0)
            {
                throw new UnityException(string.Format("Can's substract value {0}. Value must be greater than zero.",
                    subCount));
            }

            var ingredient = GetMagicIngredient(id);
            // With 2 in stock, subtracting 3 throws and leaves the count at 2; subtracting 2
            // leaves 0.
            if (ingredient.Count < subCount)
            {
                throw new UnityException(string.Format("Trying to substract {0} from magic ingredient {1} but we have only {2}!",
                    subCount.ToString(), id.ToString(), ingredient.Count.ToString()));
            }

            // Looks the entry up again; it returns the same object found above.
            GetMagicIngredient(id).Count -= subCount;
            IsChanged = true;
        }

        private MagicIngredientProgress GetMagicIngredient(IngredientId id)
        {
            MagicIngredientProgress ingredient = null;
            if (_magicIngredients == null)
            {
                _magicIngredients = new List<MagicIngredientProgress>();
            }
            else
            {
                ingredient = _magicIngredients.FirstOrDefault(i => i.IngredientId == id);
            }

            // Missing ingredient: add it with DefaultCount and flag the change so the new entry is
            // saved.
            if (ingredient == null)
            {
                ingredient = new MagicIngredientProgress(id, DefaultCount);
                _magicIngredients.Add(ingredient);
                IsChanged = true;
            }

            return ingredient;
        }
    }
}
