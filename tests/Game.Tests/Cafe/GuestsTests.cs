using System.Collections.Generic;
using System.Linq;
using Host;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Kitchen;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.TestGame;

namespace Game.Tests.Cafe
{
    // A guest comes on the spawn timer, walks to a free table, sits, orders through the take-order window, is
    // served (the kitchen hands the order over), gets the award window, eats and leaves; then a story character comes.
    public class GuestsTests
    {
        [Fact]
        public void AGuestIsSeatedServedAwardedAndLeavesAndThenTheStoryCharacterComes()
        {
            BootPastTheStory();
            var guests = Scene.Resolve<IGuestsModel>();
            // What a character-eating quest asks for: the character comes once one guest has been awarded.
            guests.SetSpawnCharacter(GuestCharacters.BabaYaga, new List<MachineTypes> { MachineTypes.Machine1_Drinks }, 0, 1, new List<IngredientAtKitchen>());

            Assert.True(GameHost.RunUntil(() => guests.Guests.Any(), 10));
            var guest = guests.Guests.Single();
            Assert.Equal(TableStates.Occupied, guest.Table.State.Value);
            var bubble = guest.GuestTransform.GetComponentInChildren<GuestBubblePresenterSprite>(true);

            // It walks to its table, sits down and shows the order bubble; a tap opens the take-order window.
            Assert.True(GameHost.RunUntil(() => guest.State == GuestStates.ReadyToOrder, 600));
            Assert.True(Vector3.Distance(guest.GuestTransform.position, guest.Table.GuestTargetPoint.Position) < 0.1f);
            Assert.True(bubble.gameObject.activeSelf);
            bubble.Click();
            Assert.True(GameHost.RunUntil(() => Find<TakeOrderWindowView>() != null, 5));
            var takeOrder = Find<TakeOrderWindowView>();
            Assert.Equal(guest.Order.KitchenRecipes.Count, takeOrder.GetComponentsInChildren<OrderItemView>().Length);
            Tap(takeOrder, "TakeOrder");

            // The order goes to the kitchen; the kitchen gives it to the guest as after the cooked-order window.
            var kitchen = Scene.Resolve<IKitchenModel>();
            Assert.True(GameHost.RunUntil(() => kitchen.IsActive, 60));
            Assert.Same(guest.Order, kitchen.Order);
            Assert.Equal(GuestStates.WaitingForOrder, guest.State);
            kitchen.Order.GiveToGuest();

            // Back in the cafe the award bubble opens the award window; taking the award pays and the guest eats and leaves.
            Assert.True(GameHost.RunUntil(() => guest.State == GuestStates.ShowingAwardBubble && !kitchen.IsActive, 60));
            var money = Scene.Resolve<IMoney>().Count;
            bubble.Click();
            Assert.True(GameHost.RunUntil(() => Find<AwardWindowView>()?.transform.Find("TakeAward").gameObject.activeSelf == true, 30));
            var award = Find<AwardWindowView>();
            var paid = int.Parse(award.transform.Find("MoneyPlate/Money").GetComponent<Text>().text);
            Tap(award, "TakeAward");
            Assert.True(GameHost.RunUntil(() => guest.State == GuestStates.Eating, 10));
            Assert.Equal(money + paid, Scene.Resolve<IMoney>().Count);
            Assert.Equal(1, guests.AwardedGuestsCount);
            Assert.True(GameHost.RunUntil(() => guest.State == GuestStates.Destroyed, 900));
            Assert.Equal(TableStates.Dirty, guest.Table.State.Value);
            Assert.DoesNotContain(guest, guests.Guests);

            // The next spawn is the character, at its own table.
            Assert.True(GameHost.RunUntil(() => guests.GuestCharacter != null, 600));
            var character = (GuestCharacterModel)guests.GuestCharacter;
            Assert.Equal(GuestCharacters.BabaYaga, character.Character);
            Assert.True(character.Order.IsCharacterOrder);
            Assert.Same(Scene.Resolve<ITableProvider>().GetCharacterTable(GuestCharacters.BabaYaga), character.Table);
            Assert.True(GameHost.RunUntil(() => character.State == GuestStates.ReadyToOrder, 600));
            AssertNoExceptions();
        }
    }
}
