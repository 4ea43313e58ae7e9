using System.Linq;
using Assets.Scripts.Ui;
using Host;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Camera;
using PatrolCafe.Config;
using PatrolCafe.Environment;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines.Bake;
using PatrolCafe.Orders;
using PatrolCafe.Ui;
using PatrolCafe.Ui.OrderTimeWindow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.KitchenJobs.KitchenDriver;

using static Game.Tests.TestGame;

namespace Game.Tests.KitchenJobs
{
    public class KitchenVisitTests
    {
        // A guest's order taken in the take-order window fades the game into the kitchen with its windows and the
        // recipe's machine on the table; back returns to the cafe (the guest asks to go back); in again, the machine slides
        // to the centre under the zooming camera, the order's time runs, the stickers window shows the girl's sticker, and
        // the dish is cooked and given to the guest.
        [Fact]
        public void AnOrderIsCookedInTheKitchenAndGivenToTheGuest()
        {
            BootPastTheStory();
            var environment = Scene.Resolve<EnvironmentContainer>();
            var order = Order(RecipeId.Pancake);
            var guest = Scene.Resolve<IGuestsModel>().SpawnGuestStandard(order);
            Assert.True(GameHost.RunUntil(() => guest.State == GuestStates.ReadyToOrder, 900));
            var bubble = guest.GuestTransform.GetComponentInChildren<GuestBubblePresenterSprite>(true);
            bubble.Click();
            Assert.True(GameHost.RunUntil(IsOpen<TakeOrderWindowController>, 30));
            Tap((Component)Window<TakeOrderWindowController>().WindowView, "TakeOrder");
            Assert.True(GameHost.RunUntil(() => Window<FaderWindowController>() != null, 60));
            Assert.Equal(Environments.Cafe, environment.ActiveEnvironmentType);
            Assert.True(GameHost.RunUntil(() => Kitchen.IsActive && Window<FaderWindowController>() == null, 120));
            Assert.Same(order, Kitchen.Order);
            Assert.Equal(OrderProgressState.Cooking, order.State);
            Assert.Equal(MachineTypes.Machine2_Bakery, Kitchen.SelectedMachine);
            Assert.Equal(KitchenSetup.Origin, View(MachineTypes.Machine2_Bakery).transform.position);
            Assert.Equal(KitchenSetup.Origin + KitchenSetup.Places[KitchenPlaceTypes.MachineStart], View(MachineTypes.Machine1_Drinks).transform.position);
            Assert.NotNull(Window<ProgressOrderWindowController>());
            Assert.NotNull(Window<OrderTimeWindowController>());
            Assert.NotNull(Window<StickersWindowController>());
            Assert.True(Find<RecipeReadyView>().gameObject.activeSelf);

            // Back: the order pauses, the cafe returns and the guest shows the back-to-kitchen bubble, with one chime while it
            // waits; tapping it goes in again.
            GameHost.RunFrames(60); // the order bubble's chime ends
            var chimes = Sounds(DRARITEC.Audio.Sound.hint_appear_01);
            Tap(Find<KitchenBackWindowView>(), "Back");
            Assert.True(GameHost.RunUntil(() => environment.ActiveEnvironmentType == Environments.Cafe && guest.State == GuestStates.ShowingBackToKitchen, 120));
            GameHost.RunFrames(300);
            Assert.Equal(chimes + 1, Sounds(DRARITEC.Audio.Sound.hint_appear_01));
            Assert.Null(Window<ProgressOrderWindowController>());
            GameHost.RunFrames(1);
            bubble.Click();
            Assert.True(GameHost.RunUntil(() => Kitchen.IsActive && Kitchen.State == KitchenModelStates.Idle && Window<FaderWindowController>() == null, 300));
            Assert.Same(order, Kitchen.Order);

            // The machine slides to the centre (a tween) while the kitchen camera zooms to the focused camera's view.
            var camera = Scene.Resolve<CamerasContainer>().GetCameraModelOfType(CameraTypes.Kitchen);
            var bakery = View(MachineTypes.Machine2_Bakery).transform;
            View(MachineTypes.Machine2_Bakery).transform.Find("Clickable").GetComponent<PatrolCafe.Input.ClickableMonoBehaviour>().Click();
            GameHost.RunFrames(10);
            Assert.Equal(KitchenModelStates.MovingCameraToMachine, Kitchen.State);
            Assert.InRange(bakery.position.y, KitchenSetup.Origin.y + 0.01f, KitchenSetup.Origin.y + 0.99f);
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.PlayingMachine, 60));
            Assert.True(Vector3.Distance(KitchenSetup.Origin + KitchenSetup.Places[KitchenPlaceTypes.MachineCentre], Machine<BakeryModel>().Position) < 1e-4f);
            Assert.True(Vector3.Distance(Scene.Resolve<CamerasContainer>().GetCameraModelOfType(CameraTypes.KitchenFocusedOnMachine).Position.Value, camera.Position.Value) < 1e-4f);

            // Played through: half way the girl's sticker shows; the dish is cooked, accepted, and the order handed over.
            var stickers = Find<StickersWindowView>().transform.Find("stickerImage").GetComponent<Image>();
            HoldTheHeat(Machine<BakeryModel>());
            Assert.NotNull(stickers.sprite);
            var time = Window<OrderTimeWindowController>().Model;
            Assert.InRange(time.DurationLeft, 0.1f, time.DurationMax - 0.1f);
            Accept<CookedRecipeWindowController>();
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.OrderIsReady, 120));
            Assert.Equal(OrderProgressState.Ready, order.State);
            Assert.True(order.KitchenRecipes.Single().IsCooked);
            Tap((Component)Window<CookedOrderWindowController>().WindowView, "GiveOrder");
            Assert.True(GameHost.RunUntil(() => order.State == OrderProgressState.GivenToGuest, 2));
            Assert.True(GameHost.RunUntil(() => environment.ActiveEnvironmentType == Environments.Cafe && Window<FaderWindowController>() == null, 120));
            Assert.Null(Window<ProgressOrderWindowController>());
            Assert.Null(Window<OrderTimeWindowController>());
            Assert.Null(Window<StickersWindowController>());
            Assert.True(GameHost.RunUntil(() => guest.State == GuestStates.ShowingAwardBubble, 10));
            AssertNoErrors();
        }
    }
}
