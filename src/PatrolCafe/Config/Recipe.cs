/*
 * Serializable recipe data with public fields for display, prefabs and ingredients. Its table
 * placement is derived from the eating animation type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Config
{
    [Serializable]
    public class Recipe
    {
        /// <summary>
        /// Uses the id's enum name as the default Name and starts with an empty ingredient list.
        /// </summary>
        public Recipe(RecipeId id)
        {
            Id = id;
            Name = id.ToString();
            IngredientsOfRecipe = new List<IngredientId>();
        }

        public string Name;

        public string LocalizationKey;

        public RecipeId Id;

        public Sprite Icon;

        public EatingAnimationTypes EatingAnimationType;

        public RecipeTypes RecipeType;

        public GameObject RecipePrfb;

        public GameObject DirtyDish;

        public List<IngredientId> IngredientsOfRecipe;

        private TablePlacementTypes _tablePlacementType;

        public TablePlacementTypes TablePlacementType
        {
            get
            {
                // The placement is derived and cached on first read while the cache is still None.
                // Later changes to EatingAnimationType do not update a value that is already
                // cached.
                return _tablePlacementType != TablePlacementTypes.None
                    ? _tablePlacementType
                    : _tablePlacementType = EatingAnimationType.ToTablePlacementType();
            }
        }
    }
}
