/*
 * Serializable pair linking an ingredient id to a colour, set in the inspector.
 */
using System;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Drinks
{
    [Serializable]
    public class WaterColor
    {
        // Public Fields

        public IngredientId Ingridient;
        public UnityEngine.Color Color;
    }
}
