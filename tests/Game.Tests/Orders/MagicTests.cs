using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using PatrolCafe.Magic;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Ui;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.TestGame;
namespace Game.Tests.Orders
{
    // The magic items the data knows, shown in the cafe once owned; the girls' magics cast from the magic windows,
    // with their effects and cooldowns.
    public class MagicTests
    {
        // The first quest opens the magics (ConfigMagic.OpenQuestId): a save past it, launched again with a held clock.
        private static Clock LaunchDay2()
        {
            BootPastTheStory(QuestIds.Main_day2);
            return RelaunchWithHeldClock();
        }

        private static IMagic Magic(Girls girl) => Scene.ResolveAll<IMagic>().Single(m => m.Girl == girl);

        [Fact]
        public void MagicsCastFromTheMagicWindowsWithTheirEffectsAndCooldownsAndOwnedItemsShow()
        {
            var clock = LaunchDay2();

            // Each item the data knows is in the scene, shown only once owned.
            var views = Scene.Resolve<List<MagicItemView>>();
            foreach (var item in Scene.Resolve<ConfigMagicItems>().Settings.Select(s => s.Item))
            {
                var view = views.Single(v => v.Type == item);
                Assert.False(view.gameObject.activeSelf);
                Scene.Resolve<IMagicItemsProgress>().AddItem(item);
                GameHost.RunFrames(1);
                Assert.True(view.gameObject.activeSelf);
            }

            // The HUD's magic button opens the magic window; the purchasable girls' magics show locked.
            Scene.Resolve<IGirlsProgress>().SetGirlAvailable(Girls.Aloynka);
            var hud = Find<CafeHudWindowView>();
            Assert.True(hud.transform.Find("MagicMenu").gameObject.activeSelf);
            Tap(hud, "MagicMenu");
            GameHost.RunFrames(1);
            var window = Find<MagicWindowView>();
            Assert.NotNull(window);
            Assert.True(window.transform.Find("ProgressVarya/Lock").gameObject.activeSelf);
            Assert.False(window.transform.Find("ProgressAloynka/Lock").gameObject.activeSelf);

            // Charm: 10 s of doubled awards (20 for two recipes, twice for the top level, twice for the charm), then 30 s
            // of cooldown in which a cast is refused.
            var order = Scene.Resolve<IOrder>();
            Tap(window, "MagicAloynka");
            Assert.Equal(MagicState.Active, Magic(Girls.Aloynka).State);
            Assert.Equal(80, Scene.Resolve<AwardFactory>().Create(order).MoneyTotal);
            GameHost.RunFrames(1);
            Assert.True(window.transform.Find("ProgressAloynka/Action").gameObject.activeSelf);
            clock.Now += TimeSpan.FromSeconds(10);
            GameHost.RunFrames(1);
            Assert.Equal(MagicState.Cooldown, Magic(Girls.Aloynka).State);
            Assert.Equal(40, Scene.Resolve<AwardFactory>().Create(order).MoneyTotal);
            Tap(window, "MagicAloynka");
            Assert.Equal(MagicState.Cooldown, Magic(Girls.Aloynka).State);
            clock.Now += TimeSpan.FromSeconds(30);
            GameHost.RunFrames(1);
            Assert.True(Scene.Resolve<IMagicsModel>().GetMagicDuration(Girls.Aloynka).IsAvailable);
            Tap(window, "MagicAloynka");
            Assert.Equal(MagicState.Active, Magic(Girls.Aloynka).State);

            // Varya is locked behind the full version: her teleport is refused and the offer opens.
            Tap(window, "MagicVarya");
            Assert.Equal(MagicState.NotActive, Magic(Girls.Varya).State);
            Assert.NotNull(Scene.Resolve<WindowsContainer>().GetWindow<OfferWindowController>());

            // Freeze from the order progress window's magic button (as a kitchen visit opens it): the order's timer holds
            // while it lasts.
            Scene.Resolve<IGirlsProgress>().SetGirlAvailable(Girls.Snejka);
            var spawner = Scene.Resolve<WindowsSpawner>();
            spawner.CreateWithData<ProgressOrderWindowController, ProgressOrderWindowData>(new ProgressOrderWindowData(order));
            GameHost.RunFrames(1);
            order.StartCooking();
            Tap(Find<ProgressOrderWindowView>(), "Magic");
            GameHost.RunFrames(1); // the controller reads the click in its next Update
            Assert.True(Scene.Resolve<FreezeDelay>().IsOn);
            for (var i = 0; i < 60; i++) order.Update();
            Assert.Equal(0f, order.DurationCooking);
            clock.Now += TimeSpan.FromSeconds(10);
            GameHost.RunFrames(1);
            Assert.False(Scene.Resolve<FreezeDelay>().IsOn);
            order.Update();
            Assert.True(order.DurationCooking > 0f);

            // After its cooldown, the kitchen's magic window casts it again.
            clock.Now += TimeSpan.FromSeconds(30);
            spawner.Create<MagicWindowController>(WindowPrefabNames.KitchenMagicWindow);
            GameHost.RunFrames(1);
            Tap(UnityEngine.Object.FindObjectsOfType<MagicWindowView>().Single(w => w != window), "MagicSnejka");
            Assert.True(Scene.Resolve<FreezeDelay>().IsOn);
            AssertNoExceptions();
        }

        // Teleport cleans the tables dirty at its cast one at a time, spread evenly over its 10 s.
        [Fact]
        public void TeleportCleansTheDirtyTablesOneAStepOverItsAction()
        {
            var clock = LaunchDay2();
            var tables = Scene.Resolve<ITableProvider>().GetStandardTablesByState(TableStates.Free).ToArray();
            Assert.Equal(2, tables.Length);
            foreach (var table in tables) table.State.Value = TableStates.Dirty; // as guests who ate leave them
            Scene.Resolve<IGirlsProgress>().SetGirlAvailable(Girls.Varya);
            Scene.Resolve<IMagicsModel>().Cast(Girls.Varya);

            int Dirty() => tables.Count(t => t.State.Value == TableStates.Dirty);
            foreach (var (seconds, dirty) in new[] { (4.9, 2), (0.1, 1), (4.9, 1), (0.1, 0) })
            {
                clock.Now += TimeSpan.FromSeconds(seconds);
                GameHost.RunFrames(1);
                Assert.Equal(dirty, Dirty());
            }
            Assert.Equal(MagicState.Cooldown, Magic(Girls.Varya).State);
        }

        // An order whose magic recipe needs magic ingredients can be taken only with enough of them in stock.
        [Fact]
        public void AMagicRecipeIsRefusedWithoutEnoughMagicIngredients()
        {
            LaunchDay2();
            var mandrake = new IngredientAtKitchen(Scene.Resolve<ConfigIngredients>().GetIngredientById(IngredientId.Mandrake), 2);
            var order = Scene.Resolve<OrderForSpecificMachineFactory>().Create(new List<MachineTypes> { MachineTypes.Machine2_Bakery }, new List<IngredientAtKitchen> { mandrake });
            var stock = Scene.Resolve<MagicIngredientsProgress>();
            stock.SubtractIngredients(IngredientId.Mandrake, stock.GetIngredientsCount(IngredientId.Mandrake));
            stock.AddIngredients(IngredientId.Mandrake, 1);
            var window = Scene.Instantiate<TakeOrderWindowModel>(new object[] { new TakeOrderWindowData(order) });
            Assert.False(window.CanTakeOrder);
            stock.AddIngredients(IngredientId.Mandrake, 1);
            Assert.True(window.CanTakeOrder);
        }
    }
}
