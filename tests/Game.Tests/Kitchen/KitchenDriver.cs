using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Machines.Bake;
using PatrolCafe.Orders;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests.KitchenJobs
{
    // What the kitchen tests share: a cafe day past the story (no tutorial drives the kitchen), an order taken from a
    // guest, the kitchen's state, taps as the player makes them, and the bakery played as a player holds its heat.
    internal static class KitchenDriver
    {
        public static KitchenModel Kitchen => (KitchenModel)Scene.Resolve<IKitchenModel>();
        public static T Machine<T>() where T : IMachineModel => (T)Scene.Resolve<MachinesContainer>().Machines.Single(m => m is T);

        /// <summary>A guest comes with the order; the player takes it (the take-order window's part: the guest hides its bubble).</summary>
        public static IGuest TakeOrder(IOrder order)
        {
            var guest = Scene.Resolve<IGuestsModel>().SpawnGuestStandard(order);
            guest.State = GuestStates.HidingOrder;
            return guest;
        }

        public static IOrder Order(params RecipeId[] recipes) => Scene.Resolve<OrderFactoryFromRecipeIds>().Create(recipes.ToList());

        /// <summary>Taken order, kitchen entered behind the fade, the recipe's machine on the table.</summary>
        public static IOrder EnterKitchenWith(IOrder order)
        {
            TakeOrder(order);
            Assert.True(GameHost.RunUntil(() => Kitchen.IsActive && Kitchen.State == KitchenModelStates.Idle && Window<FaderWindowController>() == null, 300));
            return order;
        }

        /// <summary>The player taps the machine on the table: it slides to the centre under the zooming camera and starts.</summary>
        public static T Play<T>() where T : IMachineModel
        {
            var machine = Machine<T>();
            Assert.Equal(machine.MachineType, Kitchen.SelectedMachine);
            View(machine.MachineType).transform.Find("Clickable").GetComponent<PatrolCafe.Input.ClickableMonoBehaviour>().Click();
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.PlayingMachine, 300));
            return machine;
        }

        static readonly Dictionary<MachineTypes, string> ViewNames = new Dictionary<MachineTypes, string>
        {
            { MachineTypes.Machine2_Bakery, "Bakery" }, { MachineTypes.Machine1_Drinks, "Drinks" }, { MachineTypes.Machine3_FruitCutter, "FruitCutter" },
            { MachineTypes.Machine6_Mixer, "Mixer" }, { MachineTypes.Machine4_Dispenser, "Dispenser" }, { MachineTypes.Machine5_Freezer, "Freezer" },
            { MachineTypes.Machine7_Magic, "MagicMachine" },
        };

        public static BaseMachineView View(MachineTypes machine) => UnityEngine.Object.FindObjectsOfType<BaseMachineView>().Single(v => v.name == ViewNames[machine]);

        /// <summary>Taps the stove whenever the heat sinks under the middle of the green band, until the bakery has cooked.</summary>
        public static void HoldTheHeat(BakeryModel bakery)
        {
            var button = View(bakery.MachineType).transform.Find("BakeButton").GetComponent<Button>();
            Assert.True(GameHost.RunUntil(() =>
            {
                if (Kitchen.State == KitchenModelStates.MachineCooked) return true;
                if (bakery.Temperature < bakery.TargetTemperature && button.interactable) Tap(button);
                return false;
            }, 1200));
        }

        /// <summary>The drinks lever pressed, then dragged down through the event system's handlers for its first 20 frames
        /// and held; let go when the player lifts the finger.</summary>
        public sealed class Lever
        {
            private readonly GameObject _lever = View(MachineTypes.Machine1_Drinks).transform.Find("Lever").gameObject;
            private readonly PhysicsRaycaster _raycaster = Find<PhysicsRaycaster>();
            private readonly Vector2 _press;
            private Vector2 _at;
            private int _step;

            public Lever()
            {
                _press = _at = _raycaster.eventCamera.WorldToScreenPoint(_lever.transform.position);
                ExecuteEvents.Execute(_lever, Pointer(_press, Vector2.zero), ExecuteEvents.pointerDownHandler);
            }

            private PointerEventData Pointer(Vector2 at, Vector2 delta) => new PointerEventData(EventSystem.current)
                { position = at, delta = delta, pressPosition = _press, pointerPressRaycast = new RaycastResult { module = _raycaster } };

            /// <summary>Pulled on, a frame a step, until the condition holds.</summary>
            public void Pull(Func<bool> until)
            {
                for (; !until(); _step++)
                {
                    Assert.True(_step < 600, "lever");
                    var next = _step < 20 ? (Vector2)_raycaster.eventCamera.WorldToScreenPoint(_lever.transform.position + new Vector3(0f, -0.05f, 0f)) : _at;
                    if (_step == 0) ExecuteEvents.Execute(_lever, Pointer(next, next - _at), ExecuteEvents.beginDragHandler);
                    else ExecuteEvents.Execute(_lever, Pointer(next, next - _at), ExecuteEvents.dragHandler);
                    _at = next;
                    GameHost.RunFrames(1);
                }
            }

            public void Release()
            {
                ExecuteEvents.Execute(_lever, Pointer(_at, Vector2.zero), ExecuteEvents.pointerUpHandler);
                ExecuteEvents.Execute(_lever, Pointer(_at, Vector2.zero), ExecuteEvents.endDragHandler);
            }
        }

        /// <summary>The cooked window (ingredient or dish) is accepted.</summary>
        public static void Accept<T>() where T : class, IWindowController
        {
            Assert.True(GameHost.RunUntil(IsOpen<T>, 120));
            Tap((Component)Window<T>().WindowView, "Accept");
        }

        /// <summary>The machine's game is over: its dish is accepted, the order is ready with its recipe full and scored by its cooking time
        /// (ConfigAwards: level 2, the best, within the first 30% of the order's time; level 1 within the next 30%; else 0).</summary>
        public static void AssertCookedAndScored(IOrder order)
        {
            Accept<CookedRecipeWindowController>();
            Assert.True(GameHost.RunUntil(() => Kitchen.State == KitchenModelStates.OrderIsReady, 120));
            Assert.Equal(OrderProgressState.Ready, order.State);
            Assert.All(Window<ProgressOrderWindowController>().Model.ProgressRecipes, r => Assert.Equal(1f, r.Progress));
            var used = order.DurationCooking / order.DurationCookingMax;
            Assert.InRange(used, 0.001f, 0.9f);
            Assert.Equal(used <= 0.3f ? 2 : used <= 0.6f ? 1 : 0, order.LevelAwardNum);
            Assert.NotNull(Window<CookedOrderWindowController>());
        }

        public static void AssertNoErrors() =>
            Assert.True(!Debug.Messages.Any(m => m.type == LogType.Exception || m.type == LogType.Error),
                string.Join("\n", Debug.Messages.Where(m => m.type == LogType.Exception || m.type == LogType.Error).Take(3).Select(m => m.message)));

        /// <summary>The physics' part: the next falling ingredient of the kind lands on the collider (its OnCollisionEnter handlers run).</summary>
        public static T Land<T>(Func<T, bool> falling, Collider on) where T : Component
        {
            T ingredient = null;
            Assert.True(GameHost.RunUntil(() => (ingredient = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(falling)) != null, 20000));
            Physics.SimulateCollision(on, ingredient.GetComponent<Collider>(), Vector3.down);
            return ingredient;
        }
    }
}
