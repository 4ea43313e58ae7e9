/*
 * Serializable inspector entry pairing an ingredient id with the object instantiated as its ice
 * cream scoop.
 */
using System;
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    [Serializable]
    public class FreezerIceCream
    {
        [SerializeField] private IngredientId _ingredientId;
        [SerializeField] private GameObject _iceCreamObject;

        public IngredientId Id => _ingredientId;
        public GameObject IceCreamObject => _iceCreamObject;
    }
}
