/*
 * Holds one order's dishes and drives its progress. StartCooking moves the state to Cooking,
 * Update moves it to Ready once every dish reports cooked, and GiveToGuest moves it to
 * GivenToGuest; Reset returns it to NotReady and clears the elapsed time. Update is meant to run
 * each frame: it adds frame time while cooking, unpaused and not frozen, feeds the elapsed share
 * of the maximum duration to the award provider, checks readiness, and then updates each dish. On
 * construction the wardrobe bonus shortens the maximum duration and one main or dessert dish is
 * chosen as eatable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRARITEC.MVC;
using PatrolCafe.Magic;
using PatrolCafe.Wardrobe;
using Zenject;
using PatrolCafe.Config;

namespace PatrolCafe.Orders
{
    public class OrderListRecipes : IOrder, IModel, IOrderRecipesProvider
    {
        private readonly List<IKitchenRecipe> _recipes;
        private readonly ICookingLevelAwardProvider _levelAwardProvider;
        private readonly FreezeDelay _freezeDelay;

        private readonly float _durationMax;
        private bool _isPaused;

        public OrderListRecipes(
            List<IKitchenRecipe> recipes,
            float durationMax,
            ICookingLevelAwardProvider levelAwardProvider,
            FreezeDelay freezeDelay,
            WardrobeBonusContainer bonusContainer)
        {
            _recipes = recipes;
            _durationMax = durationMax;
            _levelAwardProvider = levelAwardProvider;
            _freezeDelay = freezeDelay;

            // The OrderDurationSpeed bonus is subtracted from the given maximum: 30 s with a 5 s
            // bonus leaves 25 s, which then sets the scale of the normalized duration.
            var durationBonus = bonusContainer.GetBonus(ClothesBonusTypes.OrderDurationSpeed);
            var value = durationBonus.Value;
            _durationMax -= value;

            SetCanBeEaten();
        }

        public OrderProgressState State { get; private set; }

        /// <summary>
        /// True when any dish reports a change; the order keeps no change flag of its own.
        /// </summary>
        public bool IsChanged => _recipes.Any(r => r.IsChanged);

        public bool HasMagicRecipe => _recipes.Any(r => r.IsMagicRecipe);

        public bool IsCharacterOrder { get; set; }
        /// <summary>
        /// Returns the live list, so callers that change it change this order's dishes.
        /// </summary>
        public List<IKitchenRecipe> KitchenRecipes => _recipes;
        public CookingLevelAward LevelAward => _levelAwardProvider.LevelAward;
        public int LevelAwardNum => _levelAwardProvider.LevelAwardNum;

        public float DurationCookingMax => _durationMax;

        public float DurationCooking { get; private set; }

        /// <summary>
        /// Builds a new array on each call, so changes to that array do not reach the order.
        /// </summary>
        public IKitchenRecipe[] Recipes => KitchenRecipes.ToArray();

        public void StartCooking()
        {
            State = OrderProgressState.Cooking;
        }

        public override string ToString()
        {
            return string.Join(", ", _recipes.Select(r => r.ToString()).ToArray());
        }

        public void SetPaused(bool isPaused)
        {
            _isPaused = isPaused;
        }

        public void Update()
        {
            // Readiness is checked before the dishes update, so a change a dish makes during its
            // own Update is seen by CheckReadyState only on the next call.
            SetDurationCooking();
            CheckReadyState();
            foreach (var recipe in _recipes)
            {
                recipe.Update();
            }
        }

        public void LateUpdate()
        {
            foreach (var recipe in _recipes)
            {
                recipe.LateUpdate();
            }
        }

        public void GiveToGuest()
        {
            State = OrderProgressState.GivenToGuest;
        }

        /// <summary>
        /// Leaves the pause flag and IsCharacterOrder as they are; each dish resets itself.
        /// </summary>
        public void Reset()
        {
            State = OrderProgressState.NotReady;
            DurationCooking = 0;
            foreach (var r in KitchenRecipes)
            {
                r.Reset();
            }
        }

        /// <summary>
        /// Advances only while Cooking, not paused and not frozen; e.g. 10 s elapsed of a 25 s
        /// maximum reports 0.4 to the award provider.
        /// </summary>
        private void SetDurationCooking()
        {
            if (State != OrderProgressState.Cooking)
                return;
            if (_isPaused)
                return;
            if (_freezeDelay.IsOn)
                return;

            DurationCooking += UnityEngine.Time.deltaTime;

            _levelAwardProvider.SetNormalizedCookingDuration(DurationCooking / DurationCookingMax);
        }

        /// <summary>
        /// With no dishes the order turns Ready on the first Update after StartCooking, since no
        /// dish is uncooked.
        /// </summary>
        private void CheckReadyState()
        {
            if (State != OrderProgressState.Cooking)
                return;
            if (_recipes.Any(r => !r.IsCooked))
                return;

            State = OrderProgressState.Ready;
        }

        /// <summary>
        /// Main and dessert dishes are shuffled and only the first gets SetCanBeEaten(true); every
        /// other recipe type is always eatable. E.g. with a Main, a Dessert and a dish of a third
        /// type, one of Main or Dessert, picked at random, is eatable, along with the third dish.
        /// </summary>
        private void SetCanBeEaten()
        {
            var nonSpecialRecipes = _recipes
                .Where(r => r.Recipe.RecipeType == RecipeTypes.Dessert || r.Recipe.RecipeType == RecipeTypes.Main)
                .OrderBy(r => Random.value).ToArray();
            for (var i = 0; i < nonSpecialRecipes.Length; i++)
            {
                nonSpecialRecipes[i].SetCanBeEaten(i == 0);
            }

            var specialRecipies = _recipes.Where(r => r.Recipe.RecipeType != RecipeTypes.Dessert && r.Recipe.RecipeType != RecipeTypes.Main);
            foreach (var r in specialRecipies)
            {
                r.SetCanBeEaten(true);
            }
        }
    }
}
