using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Game.Tests
{
    // What the tests of a booted game share: a fresh device, a returning player's save, the device's clock, and taps as the event
    // system delivers them.
    internal static class TestGame
    {
        public static DiContainer Scene => GameHost.SceneContainer;
        public static WindowsContainer Windows => GameHost.ProjectContainer.Resolve<WindowsContainer>();
        public static T Window<T>() where T : class, IWindowController => Windows.GetWindow<T>();
        public static bool IsOpen<T>() where T : class, IWindowController => Window<T>()?.WindowModel.State == WindowStates.Opened;

        /// <summary>A fresh device (an empty persistent data folder for the game's saves), the game started at the scene.</summary>
        public static void Boot(string scene, int frames = 0)
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Launch(scene, DateTime.UtcNow);
            GameHost.RunFrames(frames);
        }

        /// <summary>The device's clock, as the game's project context got it at its launch.</summary>
        public static Clock Device { get; private set; }

        /// <summary>The game launched at the scene, its clock the device's from the time given.</summary>
        private static void Launch(string scene, DateTime at)
        {
            Action clock = () => GameHost.ProjectContainer.Rebind<ITimeProvider>().FromInstance(Device = new Clock(at));
            ProjectContext.PostInstall += clock;
            try { GameHost.Boot(scene); }
            finally { ProjectContext.PostInstall -= clock; }
        }

        /// <summary>A saved game whose storylines are told (in their order, up to the quest `upTo` if given), with the machines
        /// the told quests unlocked and the given girls free, opened on its next day: the standard
        /// guests' day, or one of the quests then open (`upTo`'s, or side storylines' first days, which open together).</summary>
        public static void BootPastTheStory(QuestIds upTo = QuestIds.None, params Girls[] girls)
        {
            Boot("Cafe", 1);
            var progress = Scene.Resolve<IQuestsProgress>();
            var told = true;
            foreach (var storyline in Scene.Resolve<List<ConfigStoryline>>())
                foreach (var quest in storyline.Quests)
                    if (told &= quest.Id != upTo)
                    {
                        progress.SetQuestCompleted(new QuestInfo(storyline.Id, quest.Id));
                        var actions = quest is ConfigQuestCharacterEating c
                            ? quest.Actions.Concat(c.ActionsBeforeStart).Concat(c.ActionsBeforeOrder).Concat(c.ActionsOnOrderShowing).Concat(c.InOrderActions)
                            : quest.Actions;
                        foreach (var unlock in actions.OfType<ConfigQuestActionUnlockMachine>()) Scene.Resolve<MachinesProgress>().Unlock(unlock.Machine);
                    }
            foreach (var girl in girls) Scene.Resolve<GirlsProgress>().SetGirlAvailable(girl);
            GameHost.RunFrames(1);
            Launch("Cafe", Device.Now);
            GameHost.RunFrames(1);
        }

        /// <summary>The device clock: it runs with the frames (each lasts EngineLoop.FrameDeltaTime) unless held, when only
        /// the test moves it on.</summary>
        public class Clock : ITimeProvider
        {
            private DateTime _at;
            private int _frame;
            private bool _held;

            public Clock(DateTime at) => Now = at;

            public DateTime Now
            {
                get => _held ? _at : _at.AddSeconds((Time.frameCount - _frame) * EngineLoop.FrameDeltaTime);
                set { _at = value; _frame = Time.frameCount; }
            }

            /// <summary>Stops the clock at the time it shows.</summary>
            public void Hold()
            {
                _at = Now;
                _held = true;
            }
        }

        /// <summary>The game launched again on the device's save (written by a frame), its clock held from the start.</summary>
        public static Clock RelaunchWithHeldClock()
        {
            GameHost.RunFrames(1);
            Launch("Cafe", Device.Now);
            Device.Hold();
            GameHost.RunFrames(1);
            return Device;
        }

        public static void AssertNoExceptions() => Assert.DoesNotContain(Debug.Messages, m => m.type == LogType.Exception);

        public static int Sounds(DRARITEC.Audio.Sound sound) => DarkTonic.MasterAudio.MasterAudio.PlayedSounds.Count(p => p.GroupName == sound.ToString());

        public static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

        /// <summary>The player's input lands after the scripts' Update of the next frame (views clear their click flags in
        /// theirs), in the frame run here.</summary>
        public static void User(Action input)
        {
            Action once = null;
            once = () => { EngineLoop.Updated -= once; input(); };
            EngineLoop.Updated += once;
            GameHost.RunFrames(1);
        }

        /// <summary>A tap on a button the player can reach, in the frame run here.</summary>
        public static void Tap(Button button)
        {
            Assert.True(button.gameObject.activeInHierarchy && button.interactable, button.name);
            User(button.onClick.Invoke);
        }

        public static void Tap(Component window, string button) => Tap(window.transform.Find(button).GetComponent<Button>());
    }
}
