using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using static Game.Tests.TestGame;

namespace Game.Tests.Cafe
{
    // A returning player's day in the Cafe scene: every storyline done (so the day runs the standard-guests quest), the
    // drinks and bakery machines unlocked and the given waitresses free, written through the game's own progress parts;
    // then the game is started again on that save. The real clock's short waits (order bubble, eating, dirty bubble) are 0.
    internal static class CafeDay
    {
        public static DiContainer Scene => GameHost.SceneContainer;
        public static WindowsContainer Windows => GameHost.ProjectContainer.Resolve<WindowsContainer>();

        public static void Start(params Girls[] girls)
        {
            BootPastTheStory(QuestIds.None, girls);
            Scene.Resolve<ConfigGuests>().PauseBeforeShowOrderAppearSec = 0;
            Scene.Resolve<ConfigGuests>().DurationOfEatingFoodMins = 0;
            Scene.Resolve<ConfigTables>().PauseBeforeBubble = 0;
        }
    }
}
