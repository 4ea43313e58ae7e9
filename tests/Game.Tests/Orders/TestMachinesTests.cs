using System.Linq;
using Host;
using PatrolCafe.Config;
using PatrolCafe.Input;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.TestMachines;
using Xunit;

using static Game.Tests.TestGame;
namespace Game.Tests.Orders
{
    // The TestMachines scene: an ingredient picked in the select-ingredient window gets its machine running.
    public class TestMachinesTests
    {
        [Fact]
        public void PickingAnIngredientRunsTheMachineThatCooksIt()
        {
            Boot(TestMachinesScene.Name, 2);
            var kitchen = Scene.Resolve<IKitchenModel>();
            Assert.False(kitchen.IsActive);

            // The window lists the ingredients by machine; the player picks the pancakes (a tap lands after Update).
            var window = Find<SelectIngredientWindowView>();
            var pancakes = window.GetComponentsInChildren<IngredientButtonView>().Single(b => b.IngredientId == IngredientId.Pancakes);
            Tap(pancakes.GetComponent<UnityEngine.UI.Button>());
            GameHost.RunFrames(1);

            // The kitchen cooks a one-ingredient order; the bakery slides in, and a tap on it starts its game.
            Assert.True(kitchen.IsActive);
            Assert.Equal(MachineTypes.Machine2_Bakery, kitchen.SelectedMachine);
            Assert.Null(Find<SelectIngredientWindowView>());
            var bakery = Scene.Resolve<MachinesContainer>().GetMachine(MachineTypes.Machine2_Bakery);
            Assert.True(GameHost.RunUntil(() => kitchen.State == KitchenModelStates.Idle && bakery.CanBeClicked, 300));
            Assert.False(bakery.IsActive);
            Find<PatrolCafe.Machines.Bake.BakeView>().transform.Find("Clickable").GetComponent<ClickableMonoBehaviour>().Click();
            Assert.True(GameHost.RunUntil(() => bakery.IsActive, 300));
            Assert.Equal(KitchenModelStates.PlayingMachine, kitchen.State);
            AssertNoExceptions();
        }
    }
}
