/*
 * Holds the take-order window state for one order: the order's kitchen recipes, whether every
 * machine they need is available, and whether the player owns enough magic ingredients for a magic
 * recipe. It builds the ingredient display containers the controller hands to the view. It keeps
 * the purchase prompt up while machines are missing and closes the window once they are all
 * available. It opens an offer window on request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Statistics;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class TakeOrderWindowModel : BaseInitableWindowModel<TakeOrderWindowData>
    {
        private readonly IAvailableMachinesProvider _availableMachinesProvider;
        private readonly MagicIngredientsProgress _magicIngredientsProgress;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly IAPStatisticksEventsHandler _iapStatisticksEvents;

        public TakeOrderWindowModel(TakeOrderWindowData windowData, IAvailableMachinesProvider availableMachinesProvider,
            MagicIngredientsProgress magicIngredientsProgress, WindowsSpawner windowsSpawner, IAPStatisticksEventsHandler iapStatisticksEvents, IPurchaseInfoProvider purchaseInfoProvider) : base(windowData)
        {
            _availableMachinesProvider = availableMachinesProvider;
            _magicIngredientsProgress = magicIngredientsProgress;
            _windowsSpawner = windowsSpawner;
            _iapStatisticksEvents = iapStatisticksEvents;

            CanOnlyTakeOrder = CreateProperty<bool>(updateType: UpdateTypes.LateUpdated);
            RecipesAtKitchen = windowData.Order.KitchenRecipes;
            // The purchase prompt starts shown when any needed machine is unavailable.
            NeedToPurchaseFullVersion = CreateProperty(!AreMachinesAvailable, UpdateTypes.LateUpdated);
            FullVersionPrice = purchaseInfoProvider.FullVersionPrice;
        }
        
        public override bool CanBeClosedWithBack => true;
        public override bool IsClosingWithBackBlocked => false;
        public bool IsClickedTakeOrderButton { get; set; }
        public bool IsClickedDeclineOrderButton { get; set; }
        public bool IsDeclineOrderButtonActive { get; set; }
        public ChangableProperty<bool> NeedToPurchaseFullVersion { get; private set; }
        public List<IKitchenRecipe> RecipesAtKitchen { get; private set; }
        public string FullVersionPrice { get; private set; }
        public Vector3 TakeOrderButtonPosition { get; set; }
        public Vector3 RejectOrderButtonPosition { get; set; }
        public Vector3 MagicRecipePosition { get; set; }
        /// <summary>
        /// Take order is enabled only when all needed machines are available and the magic
        /// ingredient check passes.
        /// </summary>
        public bool CanTakeOrder => AreMachinesAvailable && HasEnoughtMagicIngredients();
        public ChangableProperty<bool> CanOnlyTakeOrder { get; private set; }

        /// <summary>
        /// Checks each distinct machine type needed by the not-yet-cooked ingredients of every
        /// recipe, stopping at the first unavailable one. Example: recipes needing machines A, B
        /// and A, C query A, B and C once each.
        /// </summary>
        private bool AreMachinesAvailable
        {
            get
            {
                var usedMachineTypes = new List<MachineTypes>();

                foreach (var orderRecipe in RecipesAtKitchen)
                {
                    var machineTypes = orderRecipe.NotCookedIngredients.Select(i => i.Ingredient.MachineType);

                    foreach (var machineType in machineTypes)
                    {
                        if (usedMachineTypes.Contains(machineType)) continue;
                        if (!_availableMachinesProvider.IsMachineAvailable(machineType)) return false;

                        usedMachineTypes.Add(machineType);
                    }
                }

                return true;
            }
        }

        public override void Update()
        {
            base.Update();
            
            // Once the prompt is off it is never re-evaluated here; while it is on, availability
            // is rechecked each update.
            if (!NeedToPurchaseFullVersion.Value) return;

            NeedToPurchaseFullVersion.Value = !AreMachinesAvailable;

            // When the last missing machine becomes available, the prompt turns off and the window
            // closes.
            if (!NeedToPurchaseFullVersion.Value) Close();
        }

        public void ShowOffer()
        {
            // The statistics event is sent before the offer window is created.
            _iapStatisticksEvents.SendShowFromOrderEvent();
            _windowsSpawner.Create<OfferWindowController>();
        }

        /// <summary>
        /// Returns a list with exactly one container per recipe. It holds the not-cooked
        /// ingredients without the Machine7_Magic type, followed for magic recipes by the recipe's
        /// magic ingredients, and its flag is set from IsMagicRecipe.
        /// </summary>
        public List<RecipeOrderContainer> GetRecipeViews(IKitchenRecipe recipe)
        {
            var views = new List<RecipeOrderContainer>();

            var ingredientsWithoutAcaiSphere =
                recipe.NotCookedIngredients.Where(i => i.Ingredient.MachineType != MachineTypes.Machine7_Magic);
            // Standard ingredient icons are greyed out when their machine is unavailable.
            var simpleViews = GetViews(ingredientsWithoutAcaiSphere, IsStandardIconNormal);
            var ingredientViews = new List<IngredientOrderContainer>();

            ingredientViews.AddRange(simpleViews);

            if (recipe.IsMagicRecipe)
            {
                // Magic ingredient icons are greyed out when the player holds fewer than the
                // recipe needs.
                var magicViews = GetViews(recipe.MagicIngredients, IsMagicIconNormal);

                ingredientViews.AddRange(magicViews);
                
                views.Add(new RecipeOrderContainer(ingredientViews, true));
                return views;
            }

            views.Add(new RecipeOrderContainer(ingredientViews, false));

            return views;
        }

        private IEnumerable<IngredientOrderContainer> GetViews(IEnumerable<IngredientAtKitchen> ingredients,
            Func<IngredientAtKitchen, bool> iconFunction)
        {
            var views = new List<IngredientOrderContainer>();

            foreach (var ingredient in ingredients)
            {
                var isIconNormal = iconFunction(ingredient);
                var icon = isIconNormal ? ingredient.Ingredient.Icon : ingredient.Ingredient.IconDisabled;
                // An ingredient is flagged magic by its machine type, which decides whether
                // OrderItemView moves it into the magic container.
                var isMagic = ingredient.Ingredient.MachineType == MachineTypes.Machine7_Magic;
                
                views.Add(new IngredientOrderContainer(icon, ingredient.Count, isIconNormal, isMagic));
            }

            return views;
        }

        private bool IsStandardIconNormal(IngredientAtKitchen ingredient) =>
            _availableMachinesProvider.IsMachineAvailable(ingredient.Ingredient.MachineType);

        private bool IsMagicIconNormal(IngredientAtKitchen ingredient)
        {
            var playerIngredientsCount = _magicIngredientsProgress.GetIngredientsCount(ingredient.Ingredient.Id);

            // Example: needing 3 while holding 2 gives false and the disabled icon.
            return playerIngredientsCount >= ingredient.Count;
        }

        private bool HasEnoughtMagicIngredients()
        {
           
            // Orders without a magic recipe always pass. Otherwise only the first recipe flagged
            // magic is checked, and every one of its magic ingredients must be held in at least
            // the needed count.
            if (!RecipesAtKitchen.Any(r=>r.IsMagicRecipe)) return true;
         
            var magicRecipe = RecipesAtKitchen.First(r => r.IsMagicRecipe);
            
            foreach (var ingredient in magicRecipe.MagicIngredients)
            {
                if (_magicIngredientsProgress.GetIngredientsCount(ingredient.Ingredient.Id) < ingredient.Count)
                    return false;
            }

            return true;
        }
    }
}
