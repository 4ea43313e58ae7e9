using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using PatrolCafe.Machines;
using PatrolCafe.Machines.Bake;
using PatrolCafe.Machines.Drinks;
using PatrolCafe.Machines.Freezer;
using PatrolCafe.Machines.Mixer;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Chars;
using PatrolCafe.Config.Quests;
using PatrolCafe.Input;
using PatrolCafe.Kitchen;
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
    // The day's quest picked across the storylines, quest actions and conditions from data, tutorials.
    public class QuestsTests
    {
        private static QuestsModel Quests => Scene.Resolve<QuestsModel>();

        private static void Tap<TView>(string button) where TView : Component
        {
            Button Button() => Find<TView>()?.transform.Find(button).GetComponent<Button>();
            Assert.True(GameHost.RunUntil(() => Button() is { } b && b.gameObject.activeInHierarchy && b.interactable, 600), typeof(TView).Name + " " + button);
            TestGame.Tap(Button());
        }

        private static GuestBubblePresenterSprite Bubble(Component owner) => owner.GetComponentInChildren<GuestBubblePresenterSprite>(true);

        // The player taps the machine on the kitchen table.
        private static void Choose(MachineTypes machine) => View(machine).transform.Find("Clickable").GetComponent<ClickableMonoBehaviour>().Click();

        // The phrases of the next dialog window, tapped through one by one.
        private static List<string> ReadDialog()
        {
            var phrases = new List<string>();
            Assert.True(GameHost.RunUntil(() => Find<DialogWindowView>() != null, 600), "no dialog");
            while (Find<DialogWindowView>() is DialogWindowView view)
            {
                phrases.Add(view.GetComponentsInChildren<Text>().Last().text);
                Tap<DialogWindowView>("Next");
                GameHost.RunFrames(1);
            }
            return phrases;
        }

        internal static string Phrase() => ReadDialog().Single();

        // The tutorial fader's spotlight on what the player is to tap next.
        internal static TutorialFaderWindowModel Spotlight()
        {
            Assert.True(GameHost.RunUntil(IsOpen<TutorialFaderWindowController>, 60), "no spotlight");
            return Window<TutorialFaderWindowController>().Model;
        }

        // A standard guests' day played to its end as a player would: each dirty table tapped clean, each guest served as it
        // is ready to order (`before` checked first), until the day-complete window.
        internal static void PlayTheDay(Action before = null)
        {
            var guests = Scene.Resolve<IGuestsModel>();
            var tables = Scene.Resolve<ITableProvider>();
            Assert.True(GameHost.RunUntil(() =>
            {
                foreach (var dirty in tables.GetStandardTablesByState(TableStates.Dirty))
                {
                    var bubble = UnityEngine.Object.FindObjectsOfType<TableView>().Single(v => !(v is TableCharacterView) && v.Name == dirty.Name).GetComponentInChildren<GuestBubblePresenterSprite>(true);
                    if (bubble.gameObject.activeSelf) bubble.Click();
                }
                if (guests.Guests.FirstOrDefault(g => g.State == GuestStates.ReadyToOrder) is { } guest)
                {
                    before?.Invoke();
                    Serve(guest);
                }
                return Window<DayCompleteWindowController>() != null;
            }, 20000));
        }

        // A guest served as a player does: order bubble, the order taken (by `takeOrder` when the day leads it), each dish
        // cooked on its machine (by `play` when it plays that machine's part, as a machine's tutorial leads it), given,
        // award taken.
        internal static void Serve(IGuest guest, Action takeOrder = null, Func<MachineTypes, bool> play = null)
        {
            var kitchen = Scene.Resolve<IKitchenModel>();
            var machines = Scene.Resolve<MachinesContainer>();
            Assert.True(GameHost.RunUntil(() => guest.State == GuestStates.ReadyToOrder, 900), "guest " + guest.State);
            Bubble(guest.GuestTransform).Click();
            if (takeOrder != null) takeOrder();
            else Tap<TakeOrderWindowView>("TakeOrder");
            Assert.True(GameHost.RunUntil(() => kitchen.IsActive, 300));
            while (true)
            {
                // A dish's next machine (the magic machine, say) starts by itself once its part before is cooked.
                Assert.True(GameHost.RunUntil(() => kitchen.State == KitchenModelStates.Idle && Window<FaderWindowController>() == null
                    || kitchen.State == KitchenModelStates.PlayingMachine || kitchen.State == KitchenModelStates.OrderIsReady, 600));
                if (kitchen.State == KitchenModelStates.OrderIsReady) break;
                var machine = kitchen.SelectedMachine;
                if (play?.Invoke(machine) == true) continue;
                var view = View(machine).transform;
                if (kitchen.State == KitchenModelStates.Idle) Choose(machine);
                Assert.True(GameHost.RunUntil(() => kitchen.State == KitchenModelStates.PlayingMachine, 300));
                if (machine == MachineTypes.Machine2_Bakery) HoldTheHeat((BakeryModel)machines.GetMachine(machine));
                else if (machine == MachineTypes.Machine7_Magic)
                {
                    // Each flask that can pour is poured until the main flask is full, then sprayed.
                    var spray = view.Find("MainFlask/Spray").GetComponent<Button>();
                    Assert.True(GameHost.RunUntil(() =>
                    {
                        var pour = view.GetComponentsInChildren<Button>().FirstOrDefault(b => b.name == "Pour" && b.gameObject.activeInHierarchy);
                        if (pour != null) TestGame.Tap(pour);
                        return spray.interactable;
                    }, 60));
                    TestGame.Tap(spray);
                }
                else if (machine == MachineTypes.Machine6_Mixer)
                {
                    // Each milk falling is landed on its bowl's side.
                    var mixer = (MixerModel)machines.GetMachine(machine);
                    var bowl = view.Find(mixer.IsIngredientSideLeft ? "FloorLeft" : "FloorRight").GetComponent<Collider>();
                    Assert.True(GameHost.RunUntil(() =>
                    {
                        var milk = UnityEngine.Object.FindObjectsOfType<MixerIngredientView>().FirstOrDefault(i => i.IsActive && i.IsFalling && i.IngredientId == IngredientId.Milk);
                        if (milk != null) Physics.SimulateCollision(bowl, milk.GetComponent<Collider>(), Vector3.down);
                        return kitchen.State == KitchenModelStates.MachineCooked;
                    }, 20000));
                }
                else if (machine == MachineTypes.Machine5_Freezer)
                {
                    // The claw sent down whenever the dish's ice cream rides the conveyor, until it is frozen.
                    var freezer = (FreezerModel)machines.GetMachine(machine);
                    var catcher = view.Find("Checkers/ClawCatcher").GetComponent<Collider>();
                    var wanted = kitchen.Order.KitchenRecipes.Where(r => !r.IsCooked).SelectMany(r => r.NotCookedIngredients).Select(i => i.Ingredient).Where(i => i.MachineType == machine).Select(i => i.Id).ToList();
                    var claw = view.Find("ClawButton").GetComponent<ClickableMonoBehaviour>();
                    bool Cooked() => kitchen.State == KitchenModelStates.MachineCooked;
                    FreezerIngredientView Riding() => UnityEngine.Object.FindObjectsOfType<FreezerIngredientView>().FirstOrDefault(i => i.IsActive && i.IsMoving && wanted.Contains(i.IngredientId));
                    for (var tries = 0; tries < 20 && !Cooked(); tries++)
                    {
                        Assert.True(GameHost.RunUntil(() => { if (freezer.State == FreezerState.Default && !Cooked() && Riding() != null) claw.Click(); return freezer.State == FreezerState.MoveUp || Cooked(); }, 2000));
                        if (freezer.State == FreezerState.MoveUp && Riding() is { } caught) Physics.SimulateCollision(catcher, caught.GetComponent<Collider>(), Vector3.down);
                        GameHost.RunUntil(() => freezer.State == FreezerState.Default || Cooked(), 300);
                    }
                }
                else
                {
                    // Held until the water the springing lever still pours lands in the band's middle.
                    var drinks = (DrinksModel)machines.GetMachine(machine);
                    var water = Scene.Resolve<DrinksWaterModel>();
                    var lever = new Lever();
                    lever.Pull(() => drinks.NormalizedWaterLevel + drinks.ArmNormalizedPosition * drinks.ArmNormalizedPosition / 4f >= water.NormalizedLevelY.Value);
                    lever.Release();
                }
                Assert.True(GameHost.RunUntil(() => Find<CookedRecipeWindowView>() ?? (Component)Find<CookedIngredientWindowView>() != null, 20000));
                TestGame.Tap((Component)Find<CookedRecipeWindowView>() ?? Find<CookedIngredientWindowView>(), "Accept");
                Assert.True(GameHost.RunUntil(() => kitchen.State != KitchenModelStates.MachineCooked, 60));
            }
            Tap<CookedOrderWindowView>("GiveOrder");
            Assert.True(GameHost.RunUntil(() => guest.State == GuestStates.ShowingAwardBubble && !kitchen.IsActive, 300));
            Bubble(guest.GuestTransform).Click();
            Tap<AwardWindowView>("TakeAward");
        }

        // The day-complete window's close: the fader covers the scene, which reloads and starts the next day.
        internal static void NextDay()
        {
            Assert.True(GameHost.RunUntil(IsOpen<DayCompleteWindowController>, 600));
            var loads = GameHost.LoadedScenes.Count;
            Tap<DayCompleteWindowView>("Close");
            Assert.True(GameHost.RunUntil(() => GameHost.LoadedScenes.Count == loads + 2, 300));
            GameHost.RunFrames(1);
        }

        [Fact]
        public void EachDayTakesTheNextQuestWhoseConditionsHoldAcrossTheStorylinesElseTheStandardGuests()
        {
            // Day 1: of the storylines' first quests only the tutorial's holds (the others wait for it).
            Boot("Cafe", 1);
            Assert.Equal(QuestIds.Tutorial01, Quests.CurrentQuestId);

            // A day on a save with every storyline told: nothing is left, so the standard guests come (the day: job 4's test).
            BootPastTheStory();
            Assert.Equal(QuestIds.StandardGuests, Quests.CurrentQuestId);
        }

        // Once the main storyline is told, each day picks one of the side storylines' first days at random; its
        // character served, the story book opens that storyline with the day's note, and the next day is another's.
        [Fact]
        public void TheSideStorylinesDaysAreChosenAcrossTheStorylinesAndNotedInTheStoryBook()
        {
            // A saved game with the main storyline told and no side one: the day is a side storyline's first.
            BootPastTheStory(QuestIds.Foma_story_day1);
            var sides = Scene.Resolve<List<ConfigStoryline>>().Where(s => s.Id > StorylineIds.Tutorial).ToDictionary(s => s.Quests[0].Id, s => s.Id);
            var side = sides[Quests.CurrentQuestId];
            var guests = Scene.Resolve<IGuestsModel>();
            Assert.True(GameHost.RunUntil(() => guests.GuestCharacter != null, 60));
            Serve(guests.GuestCharacter);
            Assert.True(GameHost.RunUntil(() => Window<DayCompleteWindowController>() != null, 900));

            // The game launched again: its day is another side storyline's, whose tab the story book does not open yet.
            GameHost.Boot("Cafe");
            GameHost.RunFrames(1);
            Assert.NotEqual(side, sides[Quests.CurrentQuestId]);
            Tap<CafeHudWindowView>("Story");
            var book = Find<StoryBookWindowView>();
            Assert.False(book.transform.Find("Characters/" + sides[Quests.CurrentQuestId]).GetComponent<Button>().interactable);
            Assert.True(book.transform.Find("Characters/" + side + "/Check").gameObject.activeSelf);
            Tap<StoryBookWindowView>("Characters/" + side);
            GameHost.RunFrames(2);
            var note = book.transform.Find("Notes").Cast<Transform>().Single(n => n.gameObject.activeSelf);
            var quest = Scene.Resolve<List<ConfigStoryline>>().Single(s => s.Id == side).Quests[0];
            Assert.Equal(UnityUi.Localization.Localization.Get(quest.StoryNoteLockKey), note.Find("Text").GetComponent<Text>().text);
            AssertNoExceptions();
        }

        [Fact]
        public void ASpecialGuestsMagicDishTheCafeLacksIngredientsForIsDeclinedAfterTheHintAndHisQuestRejected()
        {
            // A saved game past the main storyline's first quest, its philosopher's stones spent: the day brings Foma, who
            // wants a magic dish with one.
            BootPastTheStory(QuestIds.Main_day3);
            Assert.Equal(QuestIds.Main_day3, Quests.CurrentQuestId);
            var stones = Scene.Resolve<MagicIngredientsProgress>();
            stones.SubtractIngredients(IngredientId.PhilosophiersStone, stones.GetIngredientsCount(IngredientId.PhilosophiersStone));
            var guests = Scene.Resolve<IGuestsModel>();
            Assert.True(GameHost.RunUntil(() => guests.GuestCharacter?.State == GuestStates.ReadyToOrder, 900));
            var foma = guests.GuestCharacter;

            // His order: his words and the freezer lent for the day, then the order, and the hint to decline it.
            Bubble(foma.GuestTransform).Click();
            Assert.Equal("I'd like something magical today!", Phrase());
            Assert.True(GameHost.RunUntil(() => Scene.Resolve<IMachinesProgress>().IsUnlocked(MachineTypes.Machine5_Freezer), 5));
            Assert.Equal(new[] { "This guest wants a magic dish, but we are short of magic ingredients.", "Decline the order this time." }, ReadDialog());
            Spotlight();
            Assert.NotNull(Find<TakeOrderWindowView>());
            Tap<TakeOrderWindowView>("Decline");

            // He leaves unserved: the hint is done for good, the quest is rejected and what it lent is taken back.
            Assert.True(GameHost.RunUntil(() => Window<DayCompleteWindowController>() != null, 900));
            Assert.Null(Find<TutorialFaderWindowView>());
            Assert.True(Scene.Resolve<DynamicTutorialsProgress>().IsTutorialCompleted(PatrolCafe.DynamicTutorial.DynamicTutorials.IngredientsLack));
            Assert.False(Scene.Resolve<QuestsProgress>().IsQuestCompleted(QuestIds.Main_day3));
            Assert.False(Scene.Resolve<IMachinesProgress>().IsUnlocked(MachineTypes.Machine5_Freezer));
            AssertNoExceptions();
        }

        [Fact]
        public void TheDayAfterTheTutorialIsTheMainStorylinesFirstAndItsDaysFollowInOrder()
        {
            // A saved game with the tutorial done: the next day runs the main storyline's first quest from its data.
            BootPastTheStory(QuestIds.Main_day2);
            Assert.Equal(QuestIds.Main_day2, Quests.CurrentQuestId);
            Assert.False(Scene.Resolve<InputModel>().CanMoveCamera);
            var cat = Scene.Resolve<PlotCharacterProvider>().GetPlotCharacter(Characters.Kot);
            var talking = Scene.Resolve<PatrolCafe.Cafe.WayPointsContainer>().GetWayPoint(PatrolCafe.Cafe.WaypointIds.CatTalking).Position;

            // The cat walks in; then the dialog, a pause, the mirror and Masha's window.
            Assert.Equal(new[] { "Meow! A new helper is coming today.", "Hello! I'm Masha, glad to work with you!" }, ReadDialog());
            Assert.True(Vector3.Distance(talking, cat.Position) < 0.1f);
            Assert.True(GameHost.RunUntil(IsOpen<MagicItemRewardWindowController>, 100000));
            Assert.Equal("Magic mirror", Find<MagicItemRewardWindowView>().GetComponentInChildren<Text>().text);
            Tap<MagicItemRewardWindowView>("Close");
            Assert.True(GameHost.RunUntil(IsOpen<NewGirlWindowController>, 600));
            Assert.Equal("Masha joins the cafe!", Find<NewGirlWindowView>().transform.Find("Title").GetComponent<Text>().text);
            Tap<NewGirlWindowView>("Close");
            Assert.True(GameHost.RunUntil(() => Window<DayCompleteWindowController>() != null, 600));

            // Done: its effects, kept until now, are merged into the saved progress, and the cat has gone.
            var progress = Scene.Resolve<QuestsProgress>();
            Assert.Equal(QuestIds.Main_day2, progress.GetLastCompletedQuestOfStoryline(StorylineIds.Main));
            Assert.True(Scene.Resolve<MachinesProgress>().IsUnlocked(MachineTypes.Machine6_Mixer));
            Assert.True(Scene.Resolve<RoomsProgress>().IsReadyToUnlock(RoomTypes.Terrace));
            Assert.True(Scene.Resolve<RoomsProgress>().CanUpgradeRoom(RoomTypes.Hall));
            // Merged once: the hall's upgrade is listed once, not kept pending as well.
            Assert.Single(Scene.Resolve<IRoomsProgress>().GetUpgradesList());
            Assert.True(Scene.Resolve<MagicItemsProgress>().HasItem(Items.MagicMirror));
            Assert.True(Scene.Resolve<GirlsProgress>().IsGirlAvailable(Girls.Masha));
            Assert.Null(Scene.Resolve<PlotCharacterProvider>().GetPlotCharacter(Characters.Kot));
            Assert.True(Scene.Resolve<InputModel>().CanMoveCamera);

            // The next day is the main storyline's next: Foma at his table, served his magic dish, ends it.
            NextDay();
            Assert.Equal(QuestIds.Main_day3, Quests.CurrentQuestId);
            var guests = Scene.Resolve<IGuestsModel>();
            Assert.True(GameHost.RunUntil(() => guests.GuestCharacter != null, 60));
            var foma = (GuestCharacterModel)guests.GuestCharacter;
            Assert.Equal(GuestCharacters.Foma, foma.Character);
            Assert.Same(Scene.Resolve<ITableProvider>().GetCharacterTable(GuestCharacters.Foma), foma.Table);
            Assert.True(foma.Order.HasMagicRecipe);
            Serve(foma, () => { Assert.Equal("I'd like something magical today!", Phrase()); Tap<TakeOrderWindowView>("TakeOrder"); });
            Assert.True(GameHost.RunUntil(() => Window<DayCompleteWindowController>() != null, 900));
            Assert.True(Scene.Resolve<MachinesProgress>().IsUnlocked(MachineTypes.Machine5_Freezer));
            NextDay();
            Assert.Equal(QuestIds.Main_day4, Quests.CurrentQuestId);
            AssertNoExceptions();
        }

        // The cooking tutorial, the first thing a new player meets, leads the first order through the kitchen and
        // ends once one more guest is served on the player's own.
        [Fact]
        public void TheCookingTutorialLeadsTheFirstOrderThroughTheKitchenAndEndsAfterOneMoreGuest()
        {
            Boot("Cafe", 1);
            var kitchen = Scene.Resolve<IKitchenModel>();
            var machines = Scene.Resolve<MachinesContainer>();
            var bakery = (BakeryModel)machines.GetMachine(MachineTypes.Machine2_Bakery);
            var drinks = (DrinksModel)machines.GetMachine(MachineTypes.Machine1_Drinks);
            var guests = Scene.Resolve<IGuestsModel>();
            Assert.Equal(5, ReadDialog().Count);

            // The tutorial's guest sits down and is ready to order: the dialog, then the spotlight on it.
            Assert.True(GameHost.RunUntil(() => guests.Guests.Any(), 10));
            var guest = guests.Guests.Single();
            Assert.Equal(new[] { "The guest is ready to order.", "Let's find out what they want!" }, ReadDialog());
            Spotlight();
            Assert.True(Find<TutorialFaderWindowView>().transform.Find("Tap/Finger").gameObject.activeSelf);
            Assert.False(Scene.Resolve<InputModel>().CanMoveCamera);
            Bubble(guest.GuestTransform).Click();
            Assert.Equal("This is the order. Take it!", Phrase());
            var takeOrder = Window<TakeOrderWindowController>().Model;
            Assert.True(takeOrder.CanOnlyTakeOrder.Value);
            Assert.False(takeOrder.IsDeclineOrderButtonActive);
            Spotlight();
            Tap<TakeOrderWindowView>("TakeOrder");

            // In the kitchen only the pancakes may be picked first; the stove is tapped once and the heat, risen to the
            // band's middle, sinks into the yellow band, where baking stops for the hint.
            Assert.Equal("Welcome to the kitchen. Choose the pancakes first.", Phrase());
            Spotlight();
            Button Recipe(int index) => Find<ProgressOrderWindowView>().transform.Find("Recipes/Recipe" + index + "/wideButton").GetComponent<Button>();
            TestGame.Tap(Recipe(0));
            GameHost.RunFrames(2);
            Assert.Equal(KitchenModelStates.Idle, kitchen.State);
            TestGame.Tap(Recipe(1));
            Assert.True(GameHost.RunUntil(() => kitchen.SelectedRecipe == RecipeId.Pancake, 5));
            Assert.Equal("Tap the stove.", Phrase());
            Assert.False(kitchen.IsButtonBackAllowed);
            Spotlight();
            Choose(MachineTypes.Machine2_Bakery);
            Assert.Equal("Press the button to heat the stove.", Phrase());
            Spotlight();
            TestGame.Tap(View(MachineTypes.Machine2_Bakery), "BakeButton");
            Assert.Equal("The heat is dropping. Press again to keep it in the green zone.", Phrase());
            Assert.True(bakery.IsInYellowZone && !bakery.IsInGreenZone && bakery.Progress < 1f);
            HoldTheHeat(bakery);
            Assert.Equal("The pancakes are ready!", Phrase());
            Spotlight();
            Tap<CookedRecipeWindowView>("Accept");

            // The tea: the lever is pulled until the tutorial stops it in the band, then let go.
            Assert.Equal("Now the tea. Tap the drinks machine.", Phrase());
            Spotlight();
            Choose(MachineTypes.Machine1_Drinks);
            Assert.Equal("Pull the lever down.", Phrase());
            Spotlight();
            var lever = new Lever();
            lever.Pull(() => Find<DialogWindowView>() != null);
            Assert.True(drinks.IsTutorialStopped);
            Assert.Equal("Now let the lever go.", Phrase());
            lever.Release();
            Assert.Equal("The tea is ready!", Phrase());
            Spotlight();
            Tap<CookedRecipeWindowView>("Accept");
            Assert.Equal("The order is ready. Give it to the guest.", Phrase());
            Spotlight();
            Assert.True(kitchen.IsButtonBackAllowed);
            Tap<CookedOrderWindowView>("GiveOrder");

            // Back in the cafe: the award bubble, the award, and the player is left to serve the next guest.
            Assert.Equal("The guest has finished. Tap the bubble to get paid.", Phrase());
            Spotlight();
            Bubble(guest.GuestTransform).Click();
            Assert.Equal("Our first earnings!", Phrase());
            Tap<AwardWindowView>("TakeAward");
            Assert.Equal(new[] { "Well done! Now serve the next guest yourself.", "I'll help in the hall!" }, ReadDialog());
            Assert.True(Scene.Resolve<InputModel>().CanMoveCamera);

            // The first guest leaves a dirty table: the hint points at it until it is cleaned.
            var table = guest.Table;
            Assert.Equal("The table is dirty. Tap it to clean it.", Phrase());
            Spotlight();
            var tableBubble = Bubble(UnityEngine.Object.FindObjectsOfType<TableView>().Single(v => v.Name == table.Name));
            Assert.True(GameHost.RunUntil(() => { tableBubble.Click(); return table.State.Value == TableStates.Free; }, 10));
            Assert.True(GameHost.RunUntil(() => Find<TutorialFaderWindowView>() == null, 60));

            // The next guest, served by the player, ends the tutorial and the day; the cat leaves and Alyonka starts work.
            Serve(guests.Guests.Single(g => g != guest));
            Assert.True(GameHost.RunUntil(() => Window<DayCompleteWindowController>() != null, 600));
            Assert.Equal(QuestIds.Tutorial01, Scene.Resolve<QuestsProgress>().GetLastCompletedQuestOfStoryline(StorylineIds.Tutorial));
            Assert.True(Scene.Resolve<MachinesProgress>().IsUnlocked(MachineTypes.Machine1_Drinks));
            Assert.True(Scene.Resolve<GirlsProgress>().IsGirlAvailable(Girls.Aloynka));
            var cat = Scene.Resolve<PlotCharacterProvider>().GetPlotCharacter(Characters.Kot);
            var entrance = Scene.Resolve<PatrolCafe.Cafe.WayPointsContainer>().GetWayPoint(PatrolCafe.Cafe.WaypointIds.Entrance).Position;
            Assert.True(GameHost.RunUntil(() => Vector3.Distance(cat.Position, entrance) < 0.1f, 900));

            // The next day is the main storyline's first.
            NextDay();
            Assert.Equal(QuestIds.Main_day2, Quests.CurrentQuestId);
            AssertNoExceptions();
        }

        // The room tutorials point at the terrace's seal and the unlock button, then at the HUD's upgrade button, the
        // hall in the upgrades list and the upgrade button.
        [Fact]
        public void TheRoomTutorialsLeadTheUnlockOfTheTerraceAndTheUpgradeOfTheHall()
        {
            // A saved game after the special guest's day, as Main_day2 left it: the terrace ready, the hall's upgrade allowed.
            Boot("Cafe", 1);
            var quests = Scene.Resolve<QuestsProgress>();
            quests.SetQuestCompleted(new QuestInfo(StorylineIds.Tutorial, QuestIds.Tutorial01));
            quests.SetQuestCompleted(new QuestInfo(StorylineIds.Main, QuestIds.Main_day2));
            quests.SetQuestCompleted(new QuestInfo(StorylineIds.Main, QuestIds.Main_day3));
            Scene.Resolve<RoomsProgress>().SetReadyToUnlock(RoomTypes.Terrace, true);
            Scene.Resolve<RoomsProgress>().AddNewAvailableUpgrade(RoomTypes.Hall);
            Scene.Resolve<IMoney>().Add(150);
            GameHost.RunFrames(1);
            GameHost.Boot("Cafe");
            GameHost.RunFrames(1);
            Assert.Equal(QuestIds.Main_day4, Quests.CurrentQuestId);
            var rooms = Scene.Resolve<IRoomsProgress>();
            var money = Scene.Resolve<IMoney>().Count;

            Assert.Equal(new[] { "Look, the terrace can be opened now!" }, ReadDialog());
            Assert.Equal("Tap the seal on it.", Phrase());
            Spotlight();
            Bubble(GameObject.Find("Terrace").transform).Click();
            Assert.Equal("Opening a room costs coins.", Phrase());
            Assert.Equal("We have enough. Tap the button.", Phrase());
            Spotlight();
            Tap<UnlockUpgradeRoomWindowView>("Unlock");
            Assert.Equal(1, rooms.GetUpgradeLevelOfRoom(RoomTypes.Terrace));
            Tap<NewRoomWindowView>("Close");
            Assert.Equal(new[] { "More room means more guests." }, ReadDialog());
            Assert.Equal("New guests will come to the terrace.", Phrase());

            Assert.Equal(new[] { "The hall can be made nicer now.", "Guests like a nice hall.", "An upgrade costs coins too.", "Tap the upgrade button." },
                Enumerable.Range(0, 4).Select(_ => Phrase()));
            Spotlight();
            Tap<CafeHudWindowView>("RoomUpgrade");
            Assert.Equal("Choose the hall.", Phrase());
            Spotlight();
            Tap<EnableRoomsUpgradeWindowView>("Hall");
            Assert.Equal("Tap the button to upgrade.", Phrase());
            Spotlight();
            Tap<UnlockUpgradeRoomWindowView>("Unlock");
            Assert.Equal("The hall looks great!", Phrase());
            Assert.True(GameHost.RunUntil(() => Window<DayCompleteWindowController>() != null, 60));
            Assert.Equal(2, rooms.GetUpgradeLevelOfRoom(RoomTypes.Hall));
            Assert.Equal(money - 100 - 50, Scene.Resolve<IMoney>().Count);
            Assert.True(Scene.Resolve<QuestsProgress>().IsQuestCompleted(QuestIds.Main_day4));
            NextDay();
            Assert.Equal(QuestIds.Main_day5, Quests.CurrentQuestId);
            AssertNoExceptions();
        }
    }
}
