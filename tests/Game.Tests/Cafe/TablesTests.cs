using System;
using System.Linq;
using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.TestGame;

namespace Game.Tests.Cafe
{
    // A dirty table shows its bubble; taps clean it with the effect at the clean-effect place;
    // a waitress carries the tray off another dirty table, which gives a coin or ingredient reward at the rewards place.
    public class TablesTests
    {
        [Fact]
        public void TapsCleanADirtyTableAndAWaitressesTrayCleanGivesAReward()
        {
            BootPastTheStory(QuestIds.None, Girls.Aloynka);
            Scene.Resolve<IGuestsModel>().IsAllowedToSpawnGuests = false;
            Scene.Resolve<GirlsController>().DenyStates(new[] { GirlStates.Roam, GirlStates.Order, GirlStates.Tray });
            var tables = Scene.Resolve<ITableProvider>().GetStandardTablesByState(TableStates.Free).ToArray();
            var views = UnityEngine.Object.FindObjectsOfType<TableView>().Where(v => !(v is TableCharacterView)).ToArray();
            var fxRoot = Scene.Resolve<ITableCleanFxPlace>().Root;
            var rewardsRoot = Scene.Resolve<ITableRewardsPlace>().Root;

            // A guest who ate leaves the table dirty; its bubble shows, and three taps on it clean it.
            tables[0].State.Value = TableStates.Dirty;
            var bubble = views.Single(v => v.Name == tables[0].Name).GetComponentInChildren<GuestBubblePresenterSprite>(true);
            Assert.True(GameHost.RunUntil(() => bubble.gameObject.activeSelf, 120));
            for (var tap = 0; tap < 3; tap++)
            {
                Assert.Equal(TableStates.Dirty, tables[0].State.Value);
                bubble.Click();
                GameHost.RunFrames(1);
            }
            Assert.Equal(TableStates.Free, tables[0].State.Value);
            Assert.False(bubble.gameObject.activeSelf);
            Assert.Equal(1, fxRoot.childCount);
            Assert.Empty(rewardsRoot.GetComponentsInChildren<TableCleanRewardView>());

            // Left to the waitress: counter, table, counter; the clean comes with the effect and a reward.
            var ingredients = Scene.Resolve<MagicIngredientsProgress>();
            int Stock() => Scene.Resolve<IMoney>().Count + Enum.GetValues(typeof(IngredientId)).Cast<IngredientId>().Sum(ingredients.GetIngredientsCount);
            var stock = Stock();
            tables[1].State.Value = TableStates.Dirty;
            Scene.Resolve<GirlsController>().DenyStates(new[] { GirlStates.Roam, GirlStates.Order });
            Assert.True(GameHost.RunUntil(() => tables[1].IsOccupiedByGirl, 600));
            Assert.True(GameHost.RunUntil(() => tables[1].State.Value == TableStates.Free, 900));
            Assert.Equal(2, fxRoot.childCount);
            // 5 coins or 1 ingredient, as the config weighs them.
            var reward = rewardsRoot.GetComponentInChildren<TableCleanRewardView>().transform.Find("Amount").GetComponent<Text>().text;
            Assert.Contains(reward, new[] { "5", "1" });
            Assert.Equal(stock + int.Parse(reward), Stock());
            AssertNoExceptions();
        }
    }
}
