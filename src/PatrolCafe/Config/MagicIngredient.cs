/*
 * Serializable pairing of an ingredient id with a count, listed in room upgrade requirements.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace PatrolCafe.Config
{
    [System.Serializable]
    public class MagicIngredient
    {
        public MagicIngredient(IngredientId id, int count)
        {
            IngredientId = id;
            Count = count;
        }
        
        /// <summary>
        /// Allows creation without arguments, for serializers that fill the properties afterwards.
        /// </summary>
        public MagicIngredient()
        {
        }

        [SerializeField]
        private IngredientId _ingredientId;

        [SerializeField]
        private int _count;

        public IngredientId IngredientId
        {
            get { return _ingredientId; }
            set { _ingredientId = value; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
    }
}
