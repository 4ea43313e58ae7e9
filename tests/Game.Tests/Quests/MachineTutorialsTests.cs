using System.Collections.Generic;
using System.Linq;
using Host;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines.Bake;
using PatrolCafe.Machines.Dispenser;
using PatrolCafe.Machines.Freezer;
using PatrolCafe.Machines.FruitCutter;
using PatrolCafe.Machines.Magic;
using PatrolCafe.Machines.Mixer;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Quests;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.KitchenJobs.KitchenDriver;

using static Game.Tests.TestGame;
namespace Game.Tests.Quests
{
    // Job 29: the kitchen machines' tutorials, each the quest of its day in the main storyline (Main_day5..8, started from a
    // save with the quests before it done): dialogs, the fader's spotlight on what to do next, the machine played through it.
    public class MachineTutorialsTests
    {

        private static void BootOn(QuestIds quest)
        {
            BootPastTheStory(quest);
            Assert.Equal(quest, Scene.Resolve<QuestsModel>().CurrentQuestId);
        }

        // The next dialog's phrase, tapped away.
        private static string Phrase()
        {
            Assert.True(GameHost.RunUntil(() => Find<DialogWindowView>() != null, 600), "no dialog");
            var view = Find<DialogWindowView>();
            var text = view.GetComponentsInChildren<Text>().Last().text;
            Tap(view.transform.Find("Next").GetComponent<Button>());
            Assert.True(GameHost.RunUntil(() => !ReferenceEquals(Find<DialogWindowView>(), view), 60));
            return text;
        }

        private static TutorialFaderWindowModel Spotlight()
        {
            Assert.True(GameHost.RunUntil(() => Window<TutorialFaderWindowController>()?.WindowModel.State == WindowStates.Opened, 60), "no spotlight");
            return Window<TutorialFaderWindowController>().Model;
        }

        private static void AssertQuestDone(QuestIds quest)
        {
            Assert.True(Kitchen.IsButtonBackAllowed);
            Assert.True(GameHost.RunUntil(() => Scene.Resolve<QuestsProgress>().IsQuestCompleted(quest), 600));
            AssertNoErrors();
        }

        // The freezer: the hint and spotlight on the machine, the indicator blinks, the target rides under the claw and stops
        // there for the hint; the claw, only then allowed, catches it; the progress bar is shown; the rest is the player's.
        [Fact]
        public void TheFreezerTutorialStopsTheIceCreamUnderTheClawForTheFirstCatch()
        {
            BootOn(QuestIds.Main_day6);
            EnterKitchenWith(Order(RecipeId.Rainbow_icecream));
            Assert.Equal("This is the freezer. Tap it.", Phrase());
            Spotlight();
            var freezer = Play<FreezerModel>();
            Assert.False(freezer.IsButtonActive);
            Assert.Equal("The light shows the conveyor is starting.", Phrase());
            Spotlight();
            Assert.True(GameHost.RunUntil(() => freezer.IsTargetIngredientUnderClaw, 2000));
            Assert.Equal("The ice cream is under the claw. Press the button!", Phrase());
            Spotlight();
            var view = View(freezer.MachineType).transform;
            view.Find("ClawButton").GetComponent<PatrolCafe.Input.ClickableMonoBehaviour>().Click();
            Assert.True(GameHost.RunUntil(() => freezer.State == FreezerState.MoveUp, 120));
            Land<FreezerIngredientView>(i => i.IsActive && i.IngredientId == IngredientId.Icecream, view.Find("Checkers/ClawCatcher").GetComponent<Collider>());
            Assert.Equal("The bar shows how much is frozen. Go on!", Phrase());
            Assert.Equal(0.5f, freezer.Progress);
            Assert.True(GameHost.RunUntil(() => freezer.State == FreezerState.Default, 120));
            view.Find("ClawButton").GetComponent<PatrolCafe.Input.ClickableMonoBehaviour>().Click();
            Assert.True(GameHost.RunUntil(() => freezer.State == FreezerState.MoveUp, 120));
            Land<FreezerIngredientView>(i => i.IsActive && i.IsMoving && i.IngredientId == IngredientId.Icecream, view.Find("Checkers/ClawCatcher").GetComponent<Collider>());
            Accept<CookedRecipeWindowController>();
            AssertQuestDone(QuestIds.Main_day6);
        }
        // The mixer: drops held while its bowls and then its divider are in the spotlight; the first milk is dropped for the
        // player, its catch shows the indicator, then drops come freely until the shake is mixed.
        [Fact]
        public void TheMixerTutorialShowsTheBowlsAndTheDividerThenDropsTheFirstMilk()
        {
            BootOn(QuestIds.Main_day7);
            EnterKitchenWith(Order(RecipeId.Milk_shake));
            var mixer = Play<MixerModel>();
            Assert.Equal("This is the mixer. Look at its bowls.", Phrase());
            Assert.False(Kitchen.IsButtonBackAllowed);
            Assert.False(mixer.CanDropIngredients);
            // The tutorial starts the mixer's action; its animator goes on to the acting state as Unity's controller would.
            Assert.True(GameHost.RunUntil(() => mixer.IsActing, 10));
            View(mixer.MachineType).transform.Find("animator").GetComponent<Animator>().Play("Mixer_action_idle");
            Spotlight();
            Assert.Equal("Watch the divider.", Phrase());
            Spotlight();
            Assert.Equal("Let the milk fall on the bowl's side.", Phrase());
            var view = View(mixer.MachineType).transform;
            var bowl = view.Find(mixer.IsIngredientSideLeft ? "FloorLeft" : "FloorRight").GetComponent<Collider>();
            Land<MixerIngredientView>(i => i.IsActive && i.IsFalling && i.IngredientId == IngredientId.Milk, bowl);
            Spotlight();
            Assert.Equal("Well caught! Mix the rest yourself.", Phrase());
            Assert.Equal(0.5f, mixer.Progress);
            Assert.True(GameHost.RunUntil(() => mixer.CanDropIngredients, 10));
            Assert.True(GameHost.RunUntil(() => { var m = UnityEngine.Object.FindObjectsOfType<MixerIngredientView>().FirstOrDefault(i => i.IsActive && i.IsFalling && i.IngredientId == IngredientId.Milk);
                if (m != null) Physics.SimulateCollision(bowl, m.GetComponent<Collider>(), Vector3.down); return Kitchen.State == KitchenModelStates.MachineCooked; }, 20000));
            Accept<CookedRecipeWindowController>();
            AssertQuestDone(QuestIds.Main_day7);
        }
        // One order for both machines: the cutter's laser stops on each mark for the hint and the button's spotlight; then
        // the dispenser's cup and a single chocolate dropped to catch, its indicator, and free play.
        [Fact]
        public void TheCutterAndDispenserTutorialLeadsTheFirstCutsAndTheFirstCatch()
        {
            BootOn(QuestIds.Main_day5);
            EnterKitchenWith(Order(RecipeId.Winter_berries, RecipeId.Brauni));
            Assert.Equal("This is the fruit cutter. Tap it.", Phrase());
            Spotlight();
            var cutter = Play<FruitCutterModel>();
            Assert.Equal("The scanner marks where to cut.", Phrase());
            var cut = View(cutter.MachineType).transform.Find("CutButton").GetComponent<Button>();
            // On each mark the laser stops for the hint and the spotlight on the button; the first cut is praised.
            for (var slice = 0; cutter.Slices.Any(); slice++)
            {
                var slices = cutter.Slices.Count();
                Assert.Equal("The laser is on the mark. Cut now!", Phrase());
                Spotlight();
                Tap(cut);
                if (slice == 0) Assert.Equal("A clean slice! Cut the rest on the marks.", Phrase());
                Assert.True(GameHost.RunUntil(() => cutter.Slices.Count() < slices, 600));
            }
            Accept<CookedRecipeWindowController>();

            Assert.Equal("This is the dispenser. Tap it.", Phrase());
            Spotlight();
            var dispenser = Play<DispenserModel>();
            Assert.Equal("Move the cup under the pipes.", Phrase());
            Spotlight();
            Assert.Equal("Catch the chocolate in the cup.", Phrase());
            var view = View(dispenser.MachineType).transform;
            var catcher = view.Find("Cup/CupCatcher").GetComponent<Collider>();
            Spotlight();
            var first = Land<DispenserIngredientView>(i => i.IsActive && i.IngredientId == IngredientId.Chocolate, catcher);
            GameHost.RunFrames(2);
            Physics.SimulateCollision(view.Find("CheckerPipeCleaner").GetComponent<Collider>(), first.GetComponent<Collider>());
            Assert.Equal("Caught! The indicator shows the progress.", Phrase());
            Spotlight();
            Assert.Equal("Now fill the cup yourself.", Phrase());
            Assert.True(GameHost.RunUntil(() => dispenser.CanDropIngredients, 10));
            Land<DispenserIngredientView>(i => i != first && i.IsActive && i.IngredientId == IngredientId.Chocolate, catcher);
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.MachineCooked, 20000));
            Accept<CookedRecipeWindowController>();
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.OrderIsReady, 120));
            AssertQuestDone(QuestIds.Main_day5);
        }
        // The special order in the cafe (its magic recipe, then the take-order button in the spotlight, a stone given), then
        // in the kitchen the magic machine's flask and spray, each after its hint.
        [Fact]
        public void TheMagicTutorialsShowTheSpecialOrderThenPourAndSprayTheMagic()
        {
            BootOn(QuestIds.Main_day8);
            Scene.Resolve<ConfigGuests>().PauseBeforeShowOrderAppearSec = 0;
            var stones = Scene.Resolve<MagicIngredientsProgress>().GetIngredientsCount(IngredientId.PhilosophiersStone);
            Assert.Equal("This guest wants a magic dish.", Phrase());

            // In the cafe: the guest's order with a philosopher's stone, its magic recipe in the spotlight, the stone given.
            var stone = new IngredientAtKitchen(Scene.Resolve<ConfigIngredients>().GetIngredientById(IngredientId.PhilosophiersStone), 1);
            var recipes = new List<IKitchenRecipe> { Scene.Resolve<KitchenRecipeFactory>().Create(RecipeId.Pancake, new[] { stone }) };
            var guest = Scene.Resolve<IGuestsModel>().SpawnGuestStandard(Scene.Resolve<OrderListRecipesFactoryFromKitchenRecipes>()
                .Create(recipes, Scene.Resolve<IOrderTimeProvider>().GetCookingDurationForRecipes(recipes)));
            Assert.True(GameHost.RunUntil(() => guest.State == GuestStates.ReadyToOrder, 900));
            guest.GuestTransform.GetComponentInChildren<GuestBubblePresenterSprite>(true).Click();
            Spotlight();
            Assert.Equal("Here is a magic ingredient for it. Take the order.", Phrase());
            Assert.Equal(Window<TakeOrderWindowController>().Model.TakeOrderButtonPosition, Spotlight().FocusWorldPosition.Value);
            Assert.Equal(stones + 1, Scene.Resolve<MagicIngredientsProgress>().GetIngredientsCount(IngredientId.PhilosophiersStone));
            Tap(Find<TakeOrderWindowView>().transform.Find("TakeOrder").GetComponent<Button>());

            // In the kitchen: once baked, the magic machine: the stone's flask poured, then the spray, each in the spotlight.
            Assert.True(GameHost.RunUntil(() => Kitchen.IsActive && Kitchen.State == KitchenModelStates.Idle && Window<FaderWindowController>() == null, 300));
            HoldTheHeat(Play<BakeryModel>());
            Accept<CookedIngredientWindowController>();
            Assert.Equal("Pour the philosopher's stone.", Phrase());
            Assert.False(Kitchen.IsButtonBackAllowed);
            Spotlight();
            var view = View(MachineTypes.Machine7_Magic).transform;
            Tap(view.Find("FlaskPhilosophiersStone/Pour").GetComponent<Button>());
            Assert.Equal("Now spray the magic into the dish.", Phrase());
            Spotlight();
            Tap(view.Find("MainFlask/Spray").GetComponent<Button>());
            Assert.True(GameHost.RunUntil(() => Machine<MagicMachineModel>().IsSprayed, 5));
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.MachineCooked, 20000));
            Accept<CookedRecipeWindowController>();
            AssertQuestDone(QuestIds.Main_day8);
        }
    }
}
