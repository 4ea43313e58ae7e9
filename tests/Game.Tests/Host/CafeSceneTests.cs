using System;
using System.IO;
using System.Linq;
using Host;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Quests;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Host
{
    // Job 4: the Cafe scene starts a day, ticks every system, and a finished day opens the day-complete window and starts the next.
    public class CafeSceneTests
    {
        private static QuestsModel Quests => GameHost.SceneContainer.Resolve<QuestsModel>();
        private static WindowsContainer Windows => GameHost.ProjectContainer.Resolve<WindowsContainer>();

        [Fact]
        public void ADayStartsEndsWithTheDayCompleteWindowAndTheNextDayStarts()
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            GameHost.Boot("Cafe");
            GameHost.RunFrames(1);

            // Day 1: the first quest of the tutorial storyline (it unlocks the bakery and the drinks machine).
            Assert.Equal(QuestIds.Tutorial01, Quests.CurrentQuestId);
            Assert.NotNull(Windows.GetWindow<CafeHudWindowController>());

            // The quest ends the day; the day-complete window shows day 1.
            Assert.True(GameHost.RunUntil(() => Windows.GetWindow<DayCompleteWindowController>()?.Model.State == WindowStates.Opened, 60));
            var progress = GameHost.SceneContainer.Resolve<QuestsProgress>();
            Assert.True(progress.IsQuestCompleted(QuestIds.Tutorial01));
            Assert.Equal(1, progress.DayCounter);
            Assert.True(GameHost.SceneContainer.Resolve<MachinesProgress>().IsUnlocked(PatrolCafe.Kitchen.MachineTypes.Machine2_Bakery));
            var window = UnityEngine.Object.FindObjectOfType<DayCompleteWindowView>();
            Assert.Equal("1", window.transform.Find("DayNumber").GetComponent<Text>().text);
            Assert.Equal("Day 1 complete!", window.transform.Find("DayCaption").GetComponent<Text>().text);

            // The player closes it (a tap lands after the scripts' Update); the fader covers the scene, which reloads for the next day.
            var close = window.transform.Find("Close").GetComponent<Button>();
            Action tap = null;
            tap = () => { EngineLoop.Updated -= tap; close.onClick.Invoke(); };
            EngineLoop.Updated += tap;
            Assert.True(GameHost.RunUntil(() => GameHost.LoadedScenes.Count(s => s == "Cafe") == 2, 300));
            Assert.Equal(new[] { "Cafe", "Empty", "Cafe" }, GameHost.LoadedScenes);

            // Day 2: the storyline is done, so the standard-guests quest runs; the fader closes.
            GameHost.RunFrames(1);
            Assert.Equal(QuestIds.StandardGuests, Quests.CurrentQuestId);
            Assert.True(GameHost.RunUntil(() => Windows.GetWindow<FaderWindowController>() == null, 120));
            Assert.Null(UnityEngine.Object.FindObjectOfType<DayCompleteWindowView>());
            GameHost.RunFrames(300);
            Assert.DoesNotContain(Debug.Messages, m => m.type == LogType.Exception);
        }
    }
}
