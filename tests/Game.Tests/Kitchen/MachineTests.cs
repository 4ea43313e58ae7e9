using System.Linq;
using DRARITEC.Audio;
using Host;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines.Bake;
using PatrolCafe.Machines.Dispenser;
using PatrolCafe.Machines.Drinks;
using PatrolCafe.Machines.Freezer;
using PatrolCafe.Machines.FruitCutter;
using PatrolCafe.Machines.Magic;
using PatrolCafe.Orders;
using PatrolCafe.Ui;
using PatrolCafe.Machines.Mixer;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.KitchenJobs.KitchenDriver;

using static Game.Tests.TestGame;

namespace Game.Tests.KitchenJobs
{
    // Each mini-game played through its machine's own controller and model, ending with its ingredient
    // cooked into the order and the order scored.
    public class MachineTests
    {
        // The heat falls by itself and each tap on the stove raises it; above the band the smoke turns black and
        // nothing bakes; held in the band, the pancakes bake.
        [Fact]
        public void TheBakeryBakesWhileTapsHoldTheHeatInItsBand()
        {
            BootPastTheStory();
            var order = EnterKitchenWith(Order(RecipeId.Pancake));
            var bakery = Play<BakeryModel>();
            var stove = View(MachineTypes.Machine2_Bakery).transform.Find("BakeButton").GetComponent<Button>();
            GameHost.RunFrames(30);
            Assert.Equal(0f, bakery.Temperature);
            Assert.Equal(0f, bakery.Progress);
            // Left idle, the stove's spoken hint comes after its chime (not the chime over and over).
            Assert.True(GameHost.RunUntil(() => Sounds(Sound.BakeryInstruction) == 1, 720));

            Assert.True(GameHost.RunUntil(() => { Tap(stove); return bakery.IsUpperZones; }, 120));
            var baked = bakery.Progress;
            Assert.InRange(baked, 0.01f, 0.9f);
            Tap(stove);
            Assert.True(bakery.IsUpperZones && bakery.IsSmokeOn && bakery.IsSmokeBlack);
            Assert.Equal(baked, bakery.Progress);
            Assert.True(GameHost.RunUntil(() => bakery.Temperature < bakery.TargetTemperature, 120));

            HoldTheHeat(bakery);
            Assert.Equal(KitchenModelStates.MachineCooked, Kitchen.State);
            Assert.False(bakery.IsActive);
            AssertCookedAndScored(order);
            AssertNoErrors();
        }

        // The lever is dragged down through the event system's drag handlers and held while the glass fills; let
        // go, it springs back, and a fill that stops in the green band fills the bar and brews the tea.
        [Fact]
        public void TheDrinksLeverDraggedAndReleasedInTheGreenBandBrewsTheTea()
        {
            BootPastTheStory();
            var order = EnterKitchenWith(Order(RecipeId.Tea));
            var drinks = Play<DrinksModel>();
            var water = Scene.Resolve<DrinksWaterModel>();
            var lever = new Lever();
            var frames = 0;
            lever.Pull(() => ++frames > 20);
            Assert.InRange(drinks.ArmNormalizedPosition, 0.45f, 0.55f);
            Assert.InRange(drinks.NormalizedWaterLevel, 0.01f, 0.3f);

            // Held until the water the springing lever still pours will land in the band's middle, then let go.
            lever.Pull(() => drinks.NormalizedWaterLevel + drinks.ArmNormalizedPosition * drinks.ArmNormalizedPosition / 4f >= water.NormalizedLevelY.Value);
            lever.Release();
            Assert.True(GameHost.RunUntil(() => drinks.ArmNormalizedPosition == 0f, 60));
            Assert.Equal(DrinksWaterZone.Green, water.WaterZone);
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.MachineCooked, 120));
            AssertCookedAndScored(order);
            AssertNoErrors();
        }

        // The scanner runs over the strawberry marking where to cut; then the laser runs on its rail, a cut off
        // the mark is refused, a cut on each mark slices the fruit, and the last slice finishes it.
        [Fact]
        public void TheFruitCutterScansThenCutsOnTheMarksWithTheLaser()
        {
            BootPastTheStory();
            var order = EnterKitchenWith(Order(RecipeId.Winter_berries));
            var cutter = Play<FruitCutterModel>();
            var view = (FruitCutterView)View(MachineTypes.Machine3_FruitCutter);
            var cut = view.transform.Find("CutButton").GetComponent<Button>();
            // Left with Back while the laser runs, then played again: a tap on the cut button is one try.
            var tries = 0;
            view.TryToStartCut += () => tries++;
            var start = view.LaserPosition;
            Assert.True(GameHost.RunUntil(() => view.LaserPosition != start, 300));
            Tap(Find<KitchenBackWindowView>(), "Back");
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.Idle, 300));
            Play<FruitCutterModel>();
            var marks = cutter.Slices.Select(s => ((Component)s).transform.Find("Mark").gameObject).ToList();
            Assert.Equal(2, marks.Count);
            Assert.DoesNotContain(marks, m => m.activeSelf);
            Assert.True(GameHost.RunUntil(() => marks.All(m => m.activeSelf), 120));

            var laser = view.LaserPosition;
            Assert.True(GameHost.RunUntil(() => view.LaserPosition != laser && !cutter.GetIsLaserOnMark(), 120));
            Tap(cut);
            Assert.Equal(1, tries);
            Assert.Equal(0f, cutter.Progress);
            while (cutter.Slices.Any())
            {
                var slices = cutter.Slices.Count();
                Assert.True(GameHost.RunUntil(() => cutter.GetIsLaserOnMark(), 600));
                Tap(cut);
                Assert.True(cutter.IsLaserCutting);
                Assert.True(GameHost.RunUntil(() => cutter.Slices.Count() < slices, 240));
            }
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.MachineCooked, 120));
            AssertCookedAndScored(order);
            AssertNoErrors();
        }

        // Milk and cream fall into the mixer; a milk landing on the milk bowl's side scores, a cream there costs
        // a point back; two points mix the milkshake.
        [Fact]
        public void TheMixerScoresTheTargetIngredientsLandingOnItsBowlsSide()
        {
            BootPastTheStory();
            var order = EnterKitchenWith(Order(RecipeId.Milk_shake));
            var mixer = Play<MixerModel>();
            var view = View(MachineTypes.Machine6_Mixer).transform;
            var bowl = view.Find(mixer.IsIngredientSideLeft ? "FloorLeft" : "FloorRight").GetComponent<Collider>();
            var otherBowl = view.Find(mixer.IsIngredientSideLeft ? "FloorRight" : "FloorLeft").GetComponent<Collider>();
            var landed = new System.Collections.Generic.HashSet<MixerIngredientView>();
            bool Falling(MixerIngredientView i, IngredientId id) => i.IsActive && i.IsFalling && i.IngredientId == id && !landed.Contains(i);

            landed.Add(Land<MixerIngredientView>(i => Falling(i, IngredientId.Cream), otherBowl));
            landed.Add(Land<MixerIngredientView>(i => Falling(i, IngredientId.Milk), bowl));
            GameHost.RunFrames(2);
            Assert.Equal(0.5f, mixer.Progress);
            Assert.True(mixer.IsActing);
            landed.Add(Land<MixerIngredientView>(i => Falling(i, IngredientId.Cream), bowl));
            GameHost.RunFrames(2);
            Assert.Equal(0f, mixer.Progress);
            // A milk on its bowl's side, and the next frame a cream there: the milk counts once.
            Assert.True(GameHost.RunUntil(() => Object.FindObjectsOfType<MixerIngredientView>().Any(i => Falling(i, IngredientId.Milk))
                && Object.FindObjectsOfType<MixerIngredientView>().Any(i => Falling(i, IngredientId.Cream)), 20000));
            landed.Add(Land<MixerIngredientView>(i => Falling(i, IngredientId.Milk), bowl));
            GameHost.RunFrames(1);
            landed.Add(Land<MixerIngredientView>(i => Falling(i, IngredientId.Cream), bowl));
            GameHost.RunFrames(2);
            Assert.Equal(0f, mixer.Progress);
            landed.Add(Land<MixerIngredientView>(i => Falling(i, IngredientId.Milk), bowl));
            landed.Add(Land<MixerIngredientView>(i => Falling(i, IngredientId.Milk), bowl));
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.MachineCooked, 20000));
            Assert.Equal(1f, mixer.Progress);
            AssertCookedAndScored(order);
            AssertNoErrors();
        }

        // The cup is dragged under the pipes; chocolate and caramel drop from them; a caramel caught in the cup is
        // wrong, one on the floor is just lost; two chocolates caught go on down the checker pipe and fill the brownie.
        [Fact]
        public void TheDispenserCountsTheTargetIngredientsCaughtInTheCup()
        {
            BootPastTheStory();
            var order = EnterKitchenWith(Order(RecipeId.Brauni));
            var dispenser = Play<DispenserModel>();
            var view = View(MachineTypes.Machine4_Dispenser).transform;
            var input = view.Find("DispenserInput").GetComponent<DispenserInputView>();
            var camera = Find<PhysicsRaycaster>().eventCamera;
            var cup = view.Find("Cup");
            var start = cup.position.x;
            input.StartDrag(camera.WorldToScreenPoint(input.transform.position));
            GameHost.RunFrames(1);
            input.Drag(camera.WorldToScreenPoint(input.transform.position + new Vector3(0.5f, 0f, 0f)));
            GameHost.RunFrames(3);
            Assert.True(cup.position.x > start);

            var catcher = cup.Find("CupCatcher").GetComponent<Collider>();
            var landed = new System.Collections.Generic.HashSet<DispenserIngredientView>();
            bool Falling(DispenserIngredientView i, IngredientId id) => i.IsActive && i.IngredientId == id && !landed.Contains(i);
            landed.Add(Land<DispenserIngredientView>(i => Falling(i, IngredientId.Caramel), catcher));
            GameHost.RunFrames(2);
            Assert.True(dispenser.IsCheckIndicatorActive);
            Assert.False(dispenser.IsCorrectLastIngredient);
            landed.Add(Land<DispenserIngredientView>(i => Falling(i, IngredientId.Chocolate), view.Find("Floor").GetComponent<Collider>()));
            GameHost.RunFrames(2);
            Assert.Equal(0f, dispenser.Progress);
            var chocolate = Land<DispenserIngredientView>(i => Falling(i, IngredientId.Chocolate), catcher);
            landed.Add(chocolate);
            GameHost.RunFrames(2);
            Assert.True(dispenser.IsCorrectLastIngredient);
            Assert.Equal(0.5f, dispenser.Progress);
            Assert.True(chocolate.IsActive);
            Assert.Equal(view.Find("Pipes/CheckerPipe").position, chocolate.Position);
            Physics.SimulateCollision(view.Find("CheckerPipeCleaner").GetComponent<Collider>(), chocolate.GetComponent<Collider>());
            GameHost.RunFrames(2);
            Assert.False(chocolate.IsActive);
            Land<DispenserIngredientView>(i => Falling(i, IngredientId.Chocolate), catcher);
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.MachineCooked, 20000));
            AssertCookedAndScored(order);
            AssertNoErrors();
        }

        // Ice creams ride the conveyor; a tap sends the claw down and what it comes down on is caught (a vanilla
        // is wrong), what rides past falls out; two caught rainbow ice creams freeze the dish, each showing a ball.
        [Fact]
        public void TheFreezerClawCatchesTheTargetIceCreamFromTheConveyor()
        {
            BootPastTheStory();
            var order = EnterKitchenWith(Order(RecipeId.Rainbow_icecream));
            var freezer = Play<FreezerModel>();
            var view = View(MachineTypes.Machine5_Freezer).transform;
            var claw = view.Find("ClawButton").GetComponent<PatrolCafe.Input.ClickableMonoBehaviour>();
            var catcher = view.Find("Checkers/ClawCatcher").GetComponent<Collider>();
            bool Riding(FreezerIngredientView i, IngredientId id) => i.IsActive && i.IsMoving && i.IngredientId == id;
            void Catch(IngredientId id)
            {
                claw.Click();
                Assert.True(GameHost.RunUntil(() => freezer.State == FreezerState.MoveUp, 120));
                Land<FreezerIngredientView>(i => Riding(i, id), catcher);
                GameHost.RunFrames(2);
                Assert.True(freezer.IsCheckIndicatorActive);
                Assert.Equal(id == IngredientId.Icecream, freezer.IsCorrectLastIngredient);
                Assert.True(GameHost.RunUntil(() => freezer.State == FreezerState.Default, 120));
            }

            var vanilla = Land<FreezerIngredientView>(i => Riding(i, IngredientId.Vanilla), view.Find("OutBorder").GetComponent<Collider>());
            Assert.True(vanilla.transform.position.x > view.Find("Spawn/SpawnPoint").position.x);
            GameHost.RunFrames(2);
            Assert.False(vanilla.IsActive);
            Assert.False(freezer.IsCheckIndicatorActive);
            Catch(IngredientId.Vanilla);
            Assert.Equal(0f, freezer.Progress);
            Catch(IngredientId.Icecream);
            Assert.Equal(0.5f, freezer.Progress);
            Assert.True(GameHost.RunUntil(() => view.Find("IceCreamBalls").childCount == 1, 60));
            claw.Click();
            Assert.True(GameHost.RunUntil(() => freezer.State == FreezerState.MoveUp, 120));
            Land<FreezerIngredientView>(i => Riding(i, IngredientId.Icecream), catcher);
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.MachineCooked, 10));
            AssertCookedAndScored(order);
            AssertNoErrors();
        }

        // A pancake with two philosopher's stones: once baked, the magic machine slides in; its stone flask is
        // the one that pours, twice, filling the main flask; then the spray works the magic into the dish.
        [Fact]
        public void TheMagicMachinePoursTheFlasksThenSpraysTheMagicIntoTheDish()
        {
            BootPastTheStory();
            var stone = new IngredientAtKitchen(Scene.Resolve<ConfigIngredients>().GetIngredientById(IngredientId.PhilosophiersStone), 2);
            var recipes = new System.Collections.Generic.List<IKitchenRecipe> { Scene.Resolve<KitchenRecipeFactory>().Create(RecipeId.Pancake, new[] { stone }) };
            var order = EnterKitchenWith(Scene.Resolve<OrderListRecipesFactoryFromKitchenRecipes>()
                .Create(recipes, Scene.Resolve<IOrderTimeProvider>().GetCookingDurationForRecipes(recipes)));
            HoldTheHeat(Play<BakeryModel>());
            Accept<CookedIngredientWindowController>();
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.PlayingMachine, 120));
            var magic = Machine<MagicMachineModel>();
            Assert.Equal(MachineTypes.Machine7_Magic, Kitchen.SelectedMachine);
            Assert.True(magic.IsActive);

            var view = View(MachineTypes.Machine7_Magic).transform;
            var pour = view.Find("FlaskPhilosophiersStone/Pour").GetComponent<Button>();
            var spray = view.Find("MainFlask/Spray").GetComponent<Button>();
            GameHost.RunFrames(1);
            Assert.True(pour.gameObject.activeSelf);
            Assert.False(view.Find("FlaskMandrake/Pour").gameObject.activeSelf);
            Assert.False(spray.interactable);
            Tap(pour);
            GameHost.RunFrames(1);
            Assert.Equal(0.5f, magic.Progress);
            Assert.False(spray.interactable);
            Tap(pour);
            GameHost.RunFrames(1);
            Assert.True(magic.IsSprayReady && spray.interactable);
            Assert.False(pour.gameObject.activeSelf);
            Tap(spray);
            GameHost.RunFrames(1);
            Assert.True(magic.IsSprayed);
            Assert.False(spray.interactable);
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.MachineCooked, 20000));
            AssertCookedAndScored(order);
            Assert.True(order.KitchenRecipes.Single().IsMagicRecipe);
            AssertNoErrors();
        }
    }
}
