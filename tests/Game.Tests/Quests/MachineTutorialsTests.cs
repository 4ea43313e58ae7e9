using System.Collections.Generic;
using System.Linq;
using Host;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines.Dispenser;
using PatrolCafe.Machines.Freezer;
using PatrolCafe.Machines.FruitCutter;
using PatrolCafe.Machines.Magic;
using PatrolCafe.Machines.Mixer;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Quests;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.KitchenJobs.KitchenDriver;

using static Game.Tests.Quests.QuestsTests;
using static Game.Tests.TestGame;
namespace Game.Tests.Quests
{
    // The kitchen machines' tutorials, each in the order of its day's special guest in the main storyline
    // (Main_day5..8, started from a save with the quests before it done): the guest's order taken, then dialogs, the
    // fader's spotlight on what to do next, the machine played through it; the order served ends the day.
    public class MachineTutorialsTests
    {
        // The day's special guest, come to the cafe.
        private static IGuest BootOn(QuestIds quest)
        {
            BootPastTheStory(quest);
            Assert.Equal(quest, Scene.Resolve<QuestsModel>().CurrentQuestId);
            Assert.True(GameHost.RunUntil(() => Scene.Resolve<IGuestsModel>().GuestCharacter != null, 60));
            return Scene.Resolve<IGuestsModel>().GuestCharacter;
        }

        // The guest served: the day ends done with its quest; the day-complete window closed, the next day's quest.
        private static QuestIds NextDayAfter(QuestIds quest)
        {
            Assert.True(GameHost.RunUntil(() => Window<DayCompleteWindowController>() != null, 900));
            Assert.True(Scene.Resolve<QuestsProgress>().IsQuestCompleted(quest));
            AssertNoErrors();
            QuestsTests.NextDay();
            return Scene.Resolve<QuestsModel>().CurrentQuestId;
        }

        // The freezer: the hint and spotlight on the machine, the indicator blinks, the target rides under the claw and stops
        // there for the hint; the claw, only then allowed, catches it; the progress bar is shown; the rest is the player's.
        [Fact]
        public void TheFreezerTutorialStopsTheIceCreamUnderTheClawForTheFirstCatch()
        {
            QuestsTests.Serve(BootOn(QuestIds.Main_day6), play: machine =>
            {
                if (machine != MachineTypes.Machine5_Freezer) return false;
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
                Assert.True(GameHost.RunUntil(() => Kitchen.IsButtonBackAllowed, 10));
                return true;
            });
            Assert.Equal(QuestIds.Main_day7, NextDayAfter(QuestIds.Main_day6));
        }
        // The mixer: drops held while its bowls and then its divider are in the spotlight; the first milk is dropped for the
        // player, its catch shows the indicator, then drops come freely until the shake is mixed.
        [Fact]
        public void TheMixerTutorialShowsTheBowlsAndTheDividerThenDropsTheFirstMilk()
        {
            QuestsTests.Serve(BootOn(QuestIds.Main_day7), play: machine =>
            {
                if (machine != MachineTypes.Machine6_Mixer) return false;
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
                AppMetrica.ReportedEvents.Clear();
                bool Milk(MixerIngredientView i) => i.IsActive && i.IsFalling && i.IngredientId == IngredientId.Milk;
                Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectsOfType<MixerIngredientView>().Any(Milk), 600));
                GameHost.RunFrames(10);
                Land<MixerIngredientView>(Milk, bowl);
                Spotlight();
                Assert.Equal("Well caught! Mix the rest yourself.", Phrase());
                // The milk was caught: no miss is reported while it fell.
                Assert.DoesNotContain(AppMetrica.ReportedEvents, e => e.ToString().Contains("Wrong_catch"));
                Assert.Equal(0.5f, mixer.Progress);
                Assert.True(GameHost.RunUntil(() => mixer.CanDropIngredients, 10));
                Assert.True(GameHost.RunUntil(() => { var m = UnityEngine.Object.FindObjectsOfType<MixerIngredientView>().FirstOrDefault(Milk);
                    if (m != null) Physics.SimulateCollision(bowl, m.GetComponent<Collider>(), Vector3.down); return Kitchen.State == KitchenModelStates.MachineCooked; }, 20000));
                Accept<CookedRecipeWindowController>();
                Assert.True(GameHost.RunUntil(() => Kitchen.IsButtonBackAllowed, 10));
                return true;
            });
            Assert.Equal(QuestIds.Main_day8, NextDayAfter(QuestIds.Main_day7));
        }
        // One dish for both machines: the cutter's laser stops on each mark for the hint and the button's spotlight; then
        // the dispenser's cup and a single chocolate dropped to catch, its indicator, and free play.
        [Fact]
        public void TheCutterAndDispenserTutorialLeadsTheFirstCutsAndTheFirstCatch()
        {
            var foma = BootOn(QuestIds.Main_day5);
            QuestsTests.Serve(foma, () =>
            {
                // Unpaid, the cutter and the dispenser are the full version's: the order offers it instead of taking the order.
                Assert.True(GameHost.RunUntil(() => Find<TakeOrderWindowView>() != null, 600));
                var order = Find<TakeOrderWindowView>().transform;
                Assert.False(order.Find("TakeOrder").gameObject.activeSelf);
                Tap(order, "Purchase");
                Assert.NotNull(Window<OfferWindowController>());
                // Bought (the test's own call: the store stand-in answers unpaid), the machines unlock and the order is taken.
                DRARITEC.Purchasing.GooglePlayIAPManager.Current.MarkPurchased(PatrolCafe.Purchasing.Purchases.ProductIdFullVersion);
                Assert.True(GameHost.RunUntil(() => Find<TakeOrderWindowView>() == null && Window<OfferWindowController>() == null, 60));
                // (The offer's girls, freed at the shared level they already have, log that their level did not rise.)
                Debug.Messages.RemoveAll(m => m.message == "New level value must be greater than the old one.");
                Assert.True(Scene.Resolve<IMachinesProgress>().IsUnlocked(MachineTypes.Machine3_FruitCutter) && Scene.Resolve<IMachinesProgress>().IsUnlocked(MachineTypes.Machine4_Dispenser));
                Assert.True(GameHost.RunUntil(() => foma.State == GuestStates.ReadyToOrder, 60));
                foma.GuestTransform.GetComponentInChildren<GuestBubblePresenterSprite>(true).Click();
                Assert.True(GameHost.RunUntil(() => Find<TakeOrderWindowView>() != null, 60));
                Tap(Find<TakeOrderWindowView>(), "TakeOrder");
            }, play: machine =>
            {
                if (machine == MachineTypes.Machine3_FruitCutter)
                {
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
                    Accept<CookedIngredientWindowController>();
                    return true;
                }
                // The dish's next machine, the dispenser, slides in by itself.
                if (machine != MachineTypes.Machine4_Dispenser) return false;
                Assert.Equal("This is the dispenser. Tap it.", Phrase());
                var dispenser = Machine<DispenserModel>();
                Assert.Equal(KitchenModelStates.PlayingMachine, Kitchen.State);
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
                Assert.True(GameHost.RunUntil(() => Kitchen.IsButtonBackAllowed, 10));
                return true;
            });
            Assert.Equal(QuestIds.Main_day6, NextDayAfter(QuestIds.Main_day5));
        }
        // The special order in the cafe (its magic recipe, then the take-order button in the spotlight, a stone given), then
        // in the kitchen the magic machine's flask and spray, each after its hint. The main storyline's days told, the next
        // day is a side storyline's.
        [Fact]
        public void TheMagicTutorialsShowTheSpecialOrderThenPourAndSprayTheMagic()
        {
            var erema = BootOn(QuestIds.Main_day8);
            var stones = Scene.Resolve<MagicIngredientsProgress>().GetIngredientsCount(IngredientId.PhilosophiersStone);
            QuestsTests.Serve(erema, () =>
            {
                // In the cafe: Erema's order with a philosopher's stone, its magic recipe in the spotlight, the stone given.
                Assert.Equal("This guest wants a magic dish.", Phrase());
                Spotlight();
                Assert.Equal("Here is a magic ingredient for it. Take the order.", Phrase());
                Assert.Equal(Window<TakeOrderWindowController>().Model.TakeOrderButtonPosition, Spotlight().FocusWorldPosition.Value);
                Assert.Equal(stones + 1, Scene.Resolve<MagicIngredientsProgress>().GetIngredientsCount(IngredientId.PhilosophiersStone));
                Tap(Find<TakeOrderWindowView>().transform.Find("TakeOrder").GetComponent<Button>());
            }, machine =>
            {
                // In the kitchen: once baked, the magic machine: the stone's flask poured, then the spray, each in the spotlight.
                if (machine != MachineTypes.Machine7_Magic) return false;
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
                Assert.True(GameHost.RunUntil(() => Kitchen.IsButtonBackAllowed, 10));
                return true;
            });
            var next = NextDayAfter(QuestIds.Main_day8);
            Assert.Contains(Scene.Resolve<List<ConfigStoryline>>(), s => s.Id > StorylineIds.Tutorial && s.Quests[0].Id == next);
        }
    }
}
