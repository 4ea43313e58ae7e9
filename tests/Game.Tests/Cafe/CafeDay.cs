using System;
using System.Collections.Generic;
using System.IO;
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
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            GameHost.Boot("Cafe");
            GameHost.RunFrames(1);
            var quests = Scene.Resolve<QuestsProgress>();
            foreach (var storyline in Scene.Resolve<List<ConfigStoryline>>())
                foreach (var quest in storyline.Quests)
                    if (!quests.IsQuestCompleted(quest.Id)) quests.SetQuestCompleted(new QuestInfo(storyline.Id, quest.Id));
            Scene.Resolve<MachinesProgress>().Unlock(MachineTypes.Machine1_Drinks);
            Scene.Resolve<MachinesProgress>().Unlock(MachineTypes.Machine2_Bakery);
            foreach (var girl in girls) Scene.Resolve<GirlsProgress>().SetGirlAvailable(girl);
            GameHost.RunFrames(1);

            GameHost.Boot("Cafe");
            GameHost.RunFrames(1);
            Scene.Resolve<ConfigGuests>().PauseBeforeShowOrderAppearSec = 0;
            Scene.Resolve<ConfigGuests>().DurationOfEatingFoodMins = 0;
            Scene.Resolve<ConfigTables>().PauseBeforeBubble = 0;
        }

        public static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

        // A tap lands after the scripts' Update, as the event system delivers it.
        public static void Tap(Button button)
        {
            Action tap = null;
            tap = () => { EngineLoop.Updated -= tap; button.onClick.Invoke(); };
            EngineLoop.Updated += tap;
            GameHost.RunFrames(1);
        }

        public static void Tap(Component window, string button) => Tap(window.transform.Find(button).GetComponent<Button>());
    }
}
