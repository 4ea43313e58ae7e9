using System.Linq;
using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Quests;
using PatrolCafe.Ui;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.TestGame;
namespace Game.Tests.Host
{
    // The Cafe scene starts a day, ticks every system, and a finished day opens the day-complete window and starts the next.
    public class CafeSceneTests
    {
        private static QuestsModel Quests => Scene.Resolve<QuestsModel>();

        [Fact]
        public void ADayStartsEndsWithTheDayCompleteWindowAndTheNextDayStarts()
        {
            // A saved game past the story: the day runs the standard-guests quest, played to its end.
            BootPastTheStory();
            Assert.Equal(QuestIds.StandardGuests, Quests.CurrentQuestId);
            var hud = Find<CafeHudWindowView>();
            Assert.NotNull(Window<CafeHudWindowController>());
            var guests = Scene.Resolve<IGuestsModel>();
            var count = Scene.Resolve<ConfigMisc>().QuestStandardGuestsCount;
            Game.Tests.Quests.QuestsTests.PlayTheDay(() => Assert.True(guests.AwardedGuestsCount < count));

            // The quest ends the day once its guests are served; the day-complete window shows its number: the day after the
            // told quests' days.
            Assert.Equal(count, guests.AwardedGuestsCount);
            Assert.True(GameHost.RunUntil(IsOpen<DayCompleteWindowController>, 60));
            var told = Scene.Resolve<System.Collections.Generic.List<ConfigStoryline>>().Sum(s => s.Quests.Count);
            Assert.Equal(told, Scene.Resolve<QuestsProgress>().DayCounter);
            Assert.False(Scene.Resolve<QuestsProgress>().IsQuestCompleted(QuestIds.StandardGuests));
            var window = Find<DayCompleteWindowView>();
            Assert.Equal((told + 1).ToString(), window.transform.Find("DayNumber").GetComponent<Text>().text);
            Assert.Equal($"Day {told + 1} complete!", window.transform.Find("DayCaption").GetComponent<Text>().text);

            // The player closes it (a tap lands after the scripts' Update); the fader covers the scene, which reloads for the next
            // day, and stays through the load.
            Tap(window, "Close");
            Assert.True(GameHost.RunUntil(() => GameHost.LoadedScenes.Count(s => s == "Cafe") == 2, 300));
            Assert.Equal(new[] { "Cafe", "Empty", "Cafe" }, GameHost.LoadedScenes);
            Assert.NotNull(Window<FaderWindowController>());

            // The next day: the standard-guests quest runs again, with its guests; the fader closes.
            GameHost.RunFrames(1);
            Assert.Equal(QuestIds.StandardGuests, Quests.CurrentQuestId);
            Assert.True(GameHost.RunUntil(() => Window<FaderWindowController>() == null, 120));
            Assert.Null(Find<DayCompleteWindowView>());
            // The old day's HUD closed with the scene change: one HUD, the new one, showing the new day (a
            // standard-guests day completes no quest, so it is the same day number again).
            Assert.True(hud == null);
            Assert.Single(Windows.WindowControllers.OfType<CafeHudWindowController>());
            Assert.Equal((told + 1).ToString(), Find<CafeHudWindowView>().transform.Find("StoryDay").GetComponent<Text>().text);
            GameHost.RunFrames(300);
            AssertNoExceptions();
        }

        // The host's own run (Program) on a returning player's device, from Start through the logo into the Cafe's day, with no
        // exception.
        [Fact]
        public void TheHostRunOnAReturningPlayersDevicePlaysWithoutAnException()
        {
            BootPastTheStory(QuestIds.None, Girls.Aloynka);
            Assert.Equal(0, Program.Main(new[] { "--frames", "1500" }));
        }
    }
}
