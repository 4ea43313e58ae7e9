using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using PatrolCafe.PlayerProgress;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // What the tests of a booted game share: a fresh device, a returning player's save, and taps as the event system delivers them.
    internal static class TestGame
    {
        /// <summary>A fresh device: an empty persistent data folder for the game's saves.</summary>
        public static void NewDevice() =>
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        /// <summary>A saved game whose storylines are told (in their order, up to the quest `upTo` if given), with the machines
        /// the told quests unlocked and the given girls free, opened on its next day: the standard
        /// guests' day, or one of the quests then open (`upTo`'s, or side storylines' first days, which open together).</summary>
        public static void BootPastTheStory(QuestIds upTo = QuestIds.None, params Girls[] girls)
        {
            NewDevice();
            GameHost.Boot("Cafe");
            GameHost.RunFrames(1);
            var scene = GameHost.SceneContainer;
            var progress = scene.Resolve<IQuestsProgress>();
            var told = true;
            foreach (var storyline in scene.Resolve<List<ConfigStoryline>>())
                foreach (var quest in storyline.Quests)
                    if (told &= quest.Id != upTo)
                    {
                        progress.SetQuestCompleted(new QuestInfo(storyline.Id, quest.Id));
                        var actions = quest is ConfigQuestCharacterEating c
                            ? quest.Actions.Concat(c.ActionsBeforeStart).Concat(c.ActionsBeforeOrder).Concat(c.ActionsOnOrderShowing).Concat(c.InOrderActions)
                            : quest.Actions;
                        foreach (var unlock in actions.OfType<ConfigQuestActionUnlockMachine>()) scene.Resolve<MachinesProgress>().Unlock(unlock.Machine);
                    }
            foreach (var girl in girls) scene.Resolve<GirlsProgress>().SetGirlAvailable(girl);
            GameHost.RunFrames(1);
            GameHost.Boot("Cafe");
            GameHost.RunFrames(1);
        }

        public static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

        /// <summary>The tap lands after the scripts' Update of the next frame (views clear their click flags in theirs).</summary>
        public static void TapNextFrame(Button button)
        {
            Action tap = null;
            tap = () => { EngineLoop.Updated -= tap; button.onClick.Invoke(); };
            EngineLoop.Updated += tap;
        }

        /// <summary>A tap on a button, in the frame run here.</summary>
        public static void Tap(Button button)
        {
            TapNextFrame(button);
            GameHost.RunFrames(1);
        }

        public static void Tap(Component window, string button) => Tap(window.transform.Find(button).GetComponent<Button>());
    }
}
