/*
 * Holds what an order pays out: the award level index, base money with its additions already
 * included, the money multipliers, and an optional magic ingredient. MoneyTotal is recomputed on
 * every read.
 */
using System.Linq;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using Zenject;
using UnityEngine;

namespace PatrolCafe.Orders
{
    public class Award
    {
        public int Level { get; private set; }
        public int MoneyTotal
        {
            get
            {
                // The product starts from 1, so an empty array leaves Money unchanged. For
                // example, Money 10 with {1.5, 1.2} gives 18, and 10 × 1.25 = 12.5 rounds up to
                // 13.
                var multiplier = MoneyMultipliers.Aggregate(1.0f, (x, y) => x * y);
                return Mathf.CeilToInt(multiplier * Money);
            }
        }
        public int Money { get; private set; }
        public float[] MoneyMultipliers { get; private set; }

        private readonly MagicIngredient _magicIngredient;

        public Award(int level, int money, float[] moneyAdditionals, float[] moneyMultipliers,
            MagicIngredient magicIngredient)
        {
            Level = level;
            // Additions are summed and rounded up once. Money 10 with additions {0.3} stores 11.
            Money = money + Mathf.CeilToInt(moneyAdditionals.Sum());
            MoneyMultipliers = moneyMultipliers;
            _magicIngredient = magicIngredient;
        }

        /// <summary>
        /// A null ingredient and one with id None both mean there is no ingredient, so the id reads
        /// None and the count reads 0.
        /// </summary>
        public bool HasMagicIngredient => _magicIngredient != null && _magicIngredient.IngredientId != IngredientId.None;
        public IngredientId MagicIngredientId => HasMagicIngredient ? _magicIngredient.IngredientId : IngredientId.None;
        public int MagicIngredientCount => HasMagicIngredient ? _magicIngredient.Count : 0;
        public MagicIngredient MagicIngredient => _magicIngredient;
    }
}
