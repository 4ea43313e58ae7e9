/*
 * Builds an Award for an order from config money per recipe, a wardrobe money addition, the
 * cooking level and charm multipliers, and, for orders that are not character orders, a magic
 * ingredient drawn from chance tables. AwardFactory is the Zenject factory type with the same
 * IOrder-to-Award signature that AwardFactoryFromConfigSettings implements.
 */
using System.Linq;
using PatrolCafe.Config;
using DRARITEC.Generic.Extensions;
using PatrolCafe.Magic;
using PatrolCafe.Quests;
using PatrolCafe.Time;
using PatrolCafe.Wardrobe;
using Zenject;

namespace PatrolCafe.Orders
{
    public class AwardFactory : Factory<IOrder, Award>
    {
    }
    
    public class AwardFactoryFromConfigSettings : IFactory<IOrder, Award>
    {
        private readonly ConfigAwards _configAwards;
        private readonly CharmMultiplier _charmMultiplier;
        private readonly ConfigIngredients _configIngredients;
        private readonly QuestIngredientChances _questIngredientChances;
        
        private readonly IWardrobeBonus _orderAwardBonus;
        public AwardFactoryFromConfigSettings(ConfigAwards configAwards, CharmMultiplier charmMultiplier,
            ConfigIngredients configIngredients,
            QuestIngredientChances questIngredientChances,
            WardrobeBonusContainer wardrobeBonusContainer)
        {
            _configAwards = configAwards;
            _charmMultiplier = charmMultiplier;
            _configIngredients = configIngredients;
            
            _questIngredientChances = questIngredientChances;
            // The bonus object is fetched once here, and its Value is read again on each Create.
            _orderAwardBonus = wardrobeBonusContainer.GetBonus(ClothesBonusTypes.OrderMoneyAwardAddition);
        }

        public Award Create(IOrder order)
        {
            var cookingAward = order.LevelAward;
            var levelAwardIndex = order.LevelAwardNum;
            // Money scales with the number of recipes: MoneyAward 20 with 3 kitchen recipes gives
            // 60.
            var moneyAward = _configAwards.MoneyAward * order.KitchenRecipes.Count;
            
            var cookingMultiplier = cookingAward.MoneyMultiplier;
            var charmMultiplier = _charmMultiplier.Value;
            
            var orderBonusAssist = _orderAwardBonus.Value;

            // Character orders get a null ingredient, which Award reports as having no magic
            // ingredient.
            var magicIngredient = order.IsCharacterOrder
                ? null 
                : GetMagicIngredient(order.LevelAward.IngredientChancesSetting, levelAwardIndex);
            
            // The wardrobe addition goes into base money before both multipliers are applied. With
            // 60 money, a +5 addition, a cooking multiplier of 1.5 and charm 1.0, MoneyTotal is 65
            // × 1.5 = 97.5, which rounds up to 98.
            return new Award(levelAwardIndex, moneyAward, new []{orderBonusAssist}, new []{cookingMultiplier, charmMultiplier}, magicIngredient);
        }
        
        private MagicIngredient GetMagicIngredient(IngredientChancesSetting ingredientChancesSetting, int levelAwardIndex)
        {
            // Converts the 0-based award index into the 1-based level compared with MinAwardLevel.
            var level = levelAwardIndex + 1;
            if (IsQuestIngredientChancesValid(level))
            {
                // The quest setting replaces the level's setting completely, including the Count
                // used below.
                ingredientChancesSetting = _questIngredientChances.ChancesSetting;
            }
            
            // Picks one entry, with each entry's Chance passed to RandomElement.
            var ingredientChance = ingredientChancesSetting.IngredientChances
                .RandomElement(ics => ics.Chance);
            
            var ingredient = _configIngredients.GetIngredientById(ingredientChance.IngredientId);
            // If the drawn id is not found in config, the result is None with a count of 0, which
            // counts as no ingredient.
            return ingredient == null
                ? new MagicIngredient(IngredientId.None, 0)
                : new MagicIngredient(ingredient.Id, ingredientChancesSetting.Count);
        }

        private bool IsQuestIngredientChancesValid(int level)
        {
            var questChancesSetting = _questIngredientChances.ChancesSetting;
            // The quest table is used only when it exists, is overridden, applies from this level
            // up, and has at least one entry. Otherwise the level's own table is used.
            return questChancesSetting != null && questChancesSetting.IsOverriden &&
                   level >= questChancesSetting.MinAwardLevel && questChancesSetting.IngredientChances != null &&
                   questChancesSetting.IngredientChances.Any();
        }
    }
}
