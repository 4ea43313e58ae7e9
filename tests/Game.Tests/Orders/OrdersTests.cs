using System.Collections.Generic;
using System.Linq;
using Host;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Quests;
using PatrolCafe.Ui;
using UnityEngine;
using Xunit;

using static Game.Tests.TestGame;
namespace Game.Tests.Orders
{
    // Orders (random, by machines, from recipe ids), their timer and award level, the award and its hand-out.
    public class OrdersTests
    {
        // A fresh player owning the bakery and the drinks machine (as the first quest unlocks them).
        private static void BootDay1()
        {
            Boot("Cafe", 1);
            Scene.Resolve<IMachinesProgress>().Unlock(MachineTypes.Machine2_Bakery);
            Scene.Resolve<IMachinesProgress>().Unlock(MachineTypes.Machine1_Drinks);
        }

        private static RecipeId[] Ids(IOrder order) => order.KitchenRecipes.Select(r => r.Recipe.Id).ToArray();

        private static void Cook(IOrder order, float seconds)
        {
            for (var t = 0f; t < seconds; t += Time.deltaTime) order.Update();
        }

        [Fact]
        public void OrdersComeFromTheOwnedMachinesRunTheirTimerAndPayTheirAward()
        {
            BootDay1();

            // A random order: one recipe per type the owned machines can cook (pancake, tea), 20 s per ingredient.
            var order = Scene.Resolve<IOrder>();
            Assert.Equal(new[] { RecipeId.Pancake, RecipeId.Tea }, Ids(order).OrderBy(id => id.ToString()));
            Assert.Equal(40f, order.DurationCookingMax);

            // For a given machine: the first recipe uses it even though it is locked; the others use owned machines;
            // the summed time is multiplied by the recipe count.
            var byMachine = Scene.Resolve<OrderForSpecificMachineFactory>().Create(new List<MachineTypes> { MachineTypes.Machine5_Freezer }, null);
            Assert.Equal(MachineTypes.Machine5_Freezer, byMachine.KitchenRecipes[0].GetNextMachineType);
            Assert.Equal(new[] { RecipeId.Pancake, RecipeId.Rainbow_icecream, RecipeId.Tea }, Ids(byMachine).OrderBy(id => id.ToString()));
            Assert.Equal(180f, byMachine.DurationCookingMax);

            var fromIds = Scene.Resolve<OrderFactoryFromRecipeIds>().Create(new List<RecipeId> { RecipeId.Brauni, RecipeId.Tea });
            Assert.Equal(new[] { RecipeId.Brauni, RecipeId.Tea }, Ids(fromIds));
            Assert.Equal(40f, fromIds.DurationCookingMax);

            // The timer runs only while cooking; past the top level's 30 % share the award drops one level.
            Cook(order, 5f);
            Assert.Equal(0f, order.DurationCooking);
            order.StartCooking();
            Cook(order, 11f);
            Assert.Equal(2, order.LevelAwardNum);
            Cook(order, 2f);
            Assert.Equal(1, order.LevelAwardNum);
            order.KitchenRecipes.ForEach(r => r.SetIngredientCooked(r.Recipe.IngredientsOfRecipe[0]));
            order.Update();
            Assert.Equal(OrderProgressState.Ready, order.State);

            // The award: 10 per recipe times the level's 1.5, one magic ingredient; handing it out pays money,
            // the ingredient and the girls' experience.
            var money = Scene.Resolve<IMoney>();
            var ingredients = Scene.Resolve<MagicIngredientsProgress>();
            var girls = Scene.Resolve<IGirlsProgress>();
            var (moneyBefore, experienceBefore) = (money.Count, girls.Experience);
            var award = Scene.Resolve<AwardFactory>().Create(order);
            Assert.Equal((1, 20, 30, 1), (award.Level, award.Money, award.MoneyTotal, award.MagicIngredientCount));
            var ingredientBefore = ingredients.GetIngredientsCount(award.MagicIngredientId);
            Scene.Resolve<AwardHandler>().HandleAward(award);
            Scene.Resolve<LevelHandler>().HandleExp();
            Assert.Equal(moneyBefore + 30, money.Count);
            Assert.Equal(ingredientBefore + 1, ingredients.GetIngredientsCount(award.MagicIngredientId));
            Assert.Equal(experienceBefore + 10, girls.Experience);
            Assert.True(Scene.Resolve<AwardHandler>().IsAwardGiven.Value);
        }
        // The award level falls with the share of the order's time used: the top level holds for its 30 %, the next
        // for 30 % more, the last to the end; a level once lost does not come back.
        [Fact]
        public void TheAwardLevelFallsByTheShareOfTimeUsed()
        {
            BootDay1();
            foreach (var (used, level) in new[] { (0.29f, 2), (0.31f, 1), (0.59f, 1), (0.61f, 0), (1f, 0) })
            {
                var provider = Scene.Resolve<ICookingLevelAwardProvider>();
                provider.SetNormalizedCookingDuration(used);
                Assert.Equal(level, provider.LevelAwardNum);
                provider.SetNormalizedCookingDuration(0.1f);
                Assert.Equal(level, provider.LevelAwardNum);
            }
        }

        // The magic ingredient of an award is drawn from the level's ingredients; a quest's override replaces them, by its
        // weights, from its minimum level (counted from 1) up; a character's order gives none.
        [Fact]
        public void AwardIngredientsAreDrawnByWeightAndQuestOverridesFromTheirLevel()
        {
            BootDay1();
            var levels = Scene.Resolve<ConfigAwards>().CookingLevelAwards;
            var factory = Scene.Resolve<AwardFactory>();
            var top = Scene.Resolve<IOrder>();
            var shipped = levels[levels.Count - 1].IngredientChancesSetting.IngredientChances.Where(c => c.Chance > 0).Select(c => c.IngredientId).ToList();
            Assert.All(Enumerable.Range(0, 50), _ => Assert.Contains(factory.Create(top).MagicIngredientId, shipped));

            var lower = Scene.Resolve<IOrder>();
            lower.StartCooking();
            Cook(lower, 13f);
            var quest = new OverrideIngredientChancesSetting { IsOverriden = true, MinAwardLevel = 3, Count = 5 };
            quest.IngredientChances.Add(new IngredientChance(IngredientId.Mandrake) { Chance = 3 });
            quest.IngredientChances.Add(new IngredientChance(IngredientId.FenixFeather) { Chance = 1 });
            Scene.Resolve<QuestIngredientChances>().SetChancesSetting(quest);
            var drawn = Enumerable.Range(0, 400).Select(_ => factory.Create(top)).GroupBy(a => (a.MagicIngredientId, a.MagicIngredientCount)).ToDictionary(g => g.Key, g => g.Count());
            Assert.Equal(2, drawn.Count);
            Assert.InRange(drawn[(IngredientId.Mandrake, 5)] / (float)drawn[(IngredientId.FenixFeather, 5)], 2.2f, 4f);
            var lowerAward = factory.Create(lower);
            Assert.Equal((1, 1), (lowerAward.Level, lowerAward.MagicIngredientCount));

            top.IsCharacterOrder = true;
            Assert.False(factory.Create(top).HasMagicIngredient);
        }

        // Random orders hold one recipe per type, two before the three-dish quest and three after it (one slot each in the
        // order progress window), each cookable on owned machines; an order for a machine with magic ingredients puts them
        // on its first recipe and keeps one other type.
        [Fact]
        public void OrdersHoldOneRecipePerTypeOfOwnedMachinesAndMagicOnTheFirst()
        {
            BootDay1();
            Scene.Resolve<IMachinesProgress>().Unlock(MachineTypes.Machine5_Freezer);
            var owned = new[] { RecipeId.Pancake, RecipeId.Tea, RecipeId.Rainbow_icecream };
            for (var i = 0; i < 50; i++)
            {
                var order = Scene.Resolve<IOrder>();
                Assert.Equal(2, order.KitchenRecipes.Select(r => r.Recipe.RecipeType).Distinct().Count());
                Assert.All(Ids(order), id => Assert.Contains(id, owned));
            }

            var mandrake = new IngredientAtKitchen(Scene.Resolve<ConfigIngredients>().GetIngredientById(IngredientId.Mandrake), 2);
            var magic = Scene.Resolve<OrderForSpecificMachineFactory>().Create(new List<MachineTypes> { MachineTypes.Machine6_Mixer }, new List<IngredientAtKitchen> { mandrake });
            Assert.Equal(2, magic.KitchenRecipes.Count);
            Assert.Equal(MachineTypes.Machine6_Mixer, magic.KitchenRecipes[0].GetNextMachineType);
            Assert.Equal(new[] { mandrake }, magic.KitchenRecipes[0].MagicIngredients);
            Assert.False(magic.KitchenRecipes[1].IsMagicRecipe);

            // A save past the three-dish quest, owning a dessert machine too: three dishes, each in its own slot.
            BootPastTheStory();
            Scene.Resolve<IMachinesProgress>().Unlock(MachineTypes.Machine5_Freezer);
            var three = Scene.Resolve<IOrder>();
            Assert.Equal(3, three.KitchenRecipes.Select(r => r.Recipe.RecipeType).Distinct().Count());
            Scene.Resolve<WindowsSpawner>().CreateWithData<ProgressOrderWindowController, ProgressOrderWindowData>(new ProgressOrderWindowData(three));
            GameHost.RunFrames(1);
            Assert.Equal(3, Find<ProgressOrderWindowView>().GetComponentsInChildren<RecipeReadyView>().Length);
        }
    }
}
