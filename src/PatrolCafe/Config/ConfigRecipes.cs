/*
 * Recipe settings asset with a public Recipes list that can be searched by id or by type. It also
 * keeps a lazily built array of every RecipeTypes value except None, and a serialized quest id.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Quests;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigRecipes : ScriptableObject
    {
        [SerializeField] private QuestIds _questIdsWhenThreeDishesEnable;

        /// <summary>
        /// This cache is not serialized and is filled on the first read of RecipeTypes.
        /// </summary>
        private RecipeTypes[] _recipeTypes;

        public List<Recipe> Recipes = new List<Recipe>();

        public RecipeTypes[] RecipeTypes
        {
            get
            {
                // The array is rebuilt whenever the cache is null or empty, so an empty result
                // would be recomputed on every read.
                return _recipeTypes != null && _recipeTypes.Any()
                    ? _recipeTypes
                    : _recipeTypes = GetAllRecipeTypes();
            }
        }

        public QuestIds QuestIdsWhenThreeDishesEnable
        {
            get { return _questIdsWhenThreeDishesEnable; }
            set { _questIdsWhenThreeDishesEnable = value; }
        }

        public Recipe GetRecipeById(RecipeId id)
        {
            // Returns the first recipe with this id, or null.
            return Recipes.FirstOrDefault(i => i.Id == id);
        }

        public IEnumerable<Recipe> GetRecipesByRecipeType(RecipeTypes recipeType)
        {
            return Recipes.Where(r => r.RecipeType == recipeType);
        }

        private RecipeTypes[] GetAllRecipeTypes()
        {
            return System.Enum.GetValues(typeof (RecipeTypes))
                .Cast<RecipeTypes>()
                .Where(rt => rt != Config.RecipeTypes.None)
                .ToArray();
        }
    }
}
