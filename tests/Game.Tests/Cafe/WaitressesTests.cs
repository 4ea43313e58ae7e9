using System.Linq;
using DRARITEC.Purchasing;
using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Ui.UiTests;

using static Game.Tests.TestGame;

namespace Game.Tests.Cafe
{
    // A free waitress is made from her prefab at her init point, roams between the idle points, takes a seated
    // guest's order, opens her window when touched, hands over her gift through the gift window (doubled with the full
    // version) and shows the level-up window. (Her tray errand is driven in TablesTests, the new-girl window of a girl a
    // quest frees in QuestsTests' Main_day2.)
    public class WaitressesTests
    {
        [Fact]
        public void AWaitressRoamsTakesAnOrderGivesHerGiftAndLevelsUp()
        {
            BootPastTheStory(QuestIds.None, Girls.Aloynka);
            // A gift period has passed since her last gift call (day 1's tutorial started it when she joined).
            void GiftDue() => Scene.Resolve<GirlsProgress>().SetLastGiftCallTime(Girls.Aloynka, Scene.Resolve<PatrolCafe.Time.ITimeProvider>().Now - Scene.Resolve<ConfigGirls>().GiftPeriodSpan);
            GiftDue();
            var girls = Scene.Resolve<GirlsController>();
            var view = Find<GirlView>();
            var animator = view.GetComponent<Animator>();
            Assert.Same(Scene.Resolve<IInitPoints>().Root, view.transform.parent);
            Assert.Single(Object.FindObjectsOfType<GirlView>());

            // Roaming: she walks to one idle point, then to the other.
            girls.DenyStates(new[] { GirlStates.Order, GirlStates.Tray });
            var idle = Find<GirlsNavigationView>().IdlePoints.Select(p => p.WayPoint.Position).ToArray();
            bool At(Vector3 point) => Vector3.Distance(view.transform.position, point) < 0.1f;
            Assert.True(GameHost.RunUntil(() => idle.Any(At), 300));
            var other = idle.Single(p => !At(p));
            Assert.True(GameHost.RunUntil(() => At(other), 600));

            // Taking the order of the guest who came: at the guest's table she writes it down, then goes.
            girls.DenyStates(new[] { GirlStates.Roam, GirlStates.Tray });
            var guest = Scene.Resolve<IGuestsModel>().Guests.First();
            Assert.True(GameHost.RunUntil(() => animator.GetCurrentAnimatorStateInfo(0).IsName("Order"), 900));
            Assert.True(At(guest.Table.GirlsTablePoint.Position));
            Assert.True(guest.Table.IsServedByGirl);
            girls.DenyStates(new[] { GirlStates.Order, GirlStates.Tray });
            Assert.True(GameHost.RunUntil(() => !At(guest.Table.GirlsTablePoint.Position), 120));

            // A touch on her middle (the table's bubble beside her is lower) opens her window.
            Swipe(Camera.main.WorldToScreenPoint(view.transform.position + Vector3.up));
            Assert.True(GameHost.RunUntil(() => Find<GirlWindowView>() != null, 5));
            Assert.Equal("Alyonka", Find<GirlWindowView>().transform.Find("Name").GetComponent<Text>().text);
            Tap(Find<GirlWindowView>(), "Close");

            // Her gift is due: its bubble opens the gift window, and taking the gift adds her magic ingredient.
            var ingredients = Scene.Resolve<MagicIngredientsProgress>();
            var gift = view.transform.Find("GiftBubble").GetComponent<GirlBubbleView>();
            Assert.True(gift.IsShowing);
            var stones = ingredients.GetIngredientsCount(IngredientId.PhilosophiersStone);
            void TakeGift()
            {
                Swipe(Screen(gift));
                Assert.True(GameHost.RunUntil(() => Find<GiftWindowView>() != null, 5));
                Tap(Find<GiftWindowView>(), "Buttons/GetGift");
                Assert.True(GameHost.RunUntil(() => Find<GiftWindowView>() == null, 5));
                Assert.True(GameHost.RunUntil(() => !gift.IsShowing, 3));
            }
            TakeGift();
            Assert.Equal(stones + 1, ingredients.GetIngredientsCount(IngredientId.PhilosophiersStone));

            // Ten awards raise the level: the level-up bubble opens the level-up window; closing it lifts her level.
            for (var award = 0; award < 10; award++) Scene.Resolve<LevelHandler>().HandleExp();
            var levelUp = view.transform.Find("LevelUpBubble").GetComponent<GirlBubbleView>();
            Assert.True(GameHost.RunUntil(() => levelUp.IsShowing, 5));
            Swipe(Screen(levelUp));
            Assert.True(GameHost.RunUntil(() => Find<LevelUpWindowView>() != null, 5));
            Assert.Equal("2", Find<LevelUpWindowView>().transform.Find("Level").GetComponent<Text>().text);
            Tap(Find<LevelUpWindowView>(), "Close");
            GameHost.RunFrames(2);
            Assert.Equal(2, Scene.Resolve<IGirlsProgress>().GetGirlLevel(Girls.Aloynka));
            Assert.True(GameHost.RunUntil(() => !levelUp.IsShowing, 3));

            // With the full version bought, her next gift is doubled.
            GooglePlayIAPManager.Current.MarkPurchased(Purchases.ProductIdFullVersion);
            GiftDue();
            Assert.True(GameHost.RunUntil(() => gift.IsShowing, 5));
            TakeGift();
            Assert.Equal(stones + 3, ingredients.GetIngredientsCount(IngredientId.PhilosophiersStone));
            AssertNoExceptions();
        }
    }
}
