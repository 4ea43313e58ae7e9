/*
 * Exposes one award to the award window. Money, multipliers, level and the magic-ingredient flag
 * are read straight from the Award in the window data, while the magic ingredient is looked up in
 * the ingredient config on every read. HandleAward applies the award, then the level experience,
 * and then starts closing the window.
 */
using System;
using PatrolCafe.Config;
using PatrolCafe.Orders;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class AwardWindowModel : BaseInitableWindowModel<AwardWindowData>
    {
        private readonly AwardHandler _awardHandler;
        private readonly LevelHandler _levelHandler;
        private readonly Award _award;
        private readonly ConfigIngredients _configIngredients;
        private readonly ConfigAwards _configAwards;
        
        public AwardWindowModel(
            AwardHandler awardHandler, 
            AwardWindowData data, 
            LevelHandler levelHandler, 
            ConfigIngredients configIngredients, 
            ConfigAwards configAwards) 
            : base(data)
        {
            _awardHandler = awardHandler;
            _levelHandler = levelHandler;
            _award = data.Award;
            _configIngredients = configIngredients;
            _configAwards = configAwards;
            Duration = TimeSpan.FromSeconds(data.DurationSeconds);
        }
        
        /// <summary>
        /// Back never closes this window and is blocked, so the back handler consumes the press
        /// while this window is open rather than closing a window behind it.
        /// </summary>
        public override bool CanBeClosedWithBack => false;
        public override bool IsClosingWithBackBlocked => true;
        public TimeSpan Duration { get; private set; }
        public ConfigAwards ConfigAwards => _configAwards;

        public int Money => _award.Money;
        public float[] MoneyMultipliers => _award.MoneyMultipliers;
        public int Level => _award.Level;
        public bool HasMagicIngredient => _award.HasMagicIngredient;

        public MagicIngredientAward MagicIngredeint
        {
            get
            {
                // Each read builds a new MagicIngredientAward. An id missing from the config is
                // logged and gives null, which the view treats as no ingredient.
                Ingredient ingredient = _configIngredients.GetIngredientById(_award.MagicIngredientId);
                if (ingredient != null)
                {
                    return new MagicIngredientAward(ingredient, _award.MagicIngredientCount);
                }
                
                Debug.LogError($"Ingredient with {_award.MagicIngredientId} id does not exists at config!");
                return null;
            }
        }
        

        public void HandleAward()
        {
            _awardHandler.HandleAward(_award);
            _levelHandler.HandleExp();
            Close();
        }
    }
}
