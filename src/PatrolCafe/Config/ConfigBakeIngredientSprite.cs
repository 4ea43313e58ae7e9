/*
 * Serializable pair that links an IngredientId to a bake sprite; ConfigBake keeps a list of these
 * entries in BakeIngredientSprites.
 */
using System;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Serializable]
    public class ConfigBakeIngredientSprite
    {
        [SerializeField]
        private IngredientId _ingredientId;

        [SerializeField]
        private Sprite _bakeSprite;

        /// <summary>
        /// Sets only the id; BakeSprite stays null until it is assigned, for example in the
        /// inspector.
        /// </summary>
        public ConfigBakeIngredientSprite(IngredientId ingredientId)
        {
            _ingredientId = ingredientId;
        }

        #region public

        public Sprite BakeSprite
        {
            get { return _bakeSprite; }
            set { _bakeSprite = value; }
        }

        public IngredientId IngredientId
        {
            get { return _ingredientId; }
            set { _ingredientId = value; }
        }

        #endregion
    }
}
