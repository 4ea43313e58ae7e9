/*
 * Serializable pairing of an image GameObject with an ingredient id, editable in Unity's
 * inspector.
 */
using PatrolCafe.Config;
using System;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    [Serializable]
    public struct ItemIngredient
    {
        public GameObject Image;
        public IngredientId IngredietnId;
    }
}
