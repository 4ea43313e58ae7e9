/*
 * Checks the game's services from a running Cafe scene. These are purchases and the full-version
 * offer, the statistics handlers and their analytics events, notifications scheduled on pause,
 * focus loss and quit, audio mutes kept across boots, pause timers, the rating prompt and the
 * alert bridge. Java calls are read back from AndroidJavaObject.CallLog, and logged events from
 * the analytics and audio lists. Several tests clear a log before acting, so the assertions only
 * see what that step caused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DRARITEC.Audio;
using DRARITEC.Purchasing;
using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using PatrolCafe.Magic;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Scenes;
using PatrolCafe.Statistics;
using PatrolCafe.Time;
using PatrolCafe.Ui;
using PatrolCafe.Wardrobe;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

using static Game.Tests.TestGame;
namespace Game.Tests.Services
{
    // Purchases, statistics, notifications, audio, pause timers, rating and alert.
    public class ServicesTests
    {
        /// <summary>
        /// For each logged Java call with that method name, gives its first argument as text, or an
        /// empty string when the call had none.
        /// </summary>
        private static string[] Calls(string method) => AndroidJavaObject.CallLog.Where(c => c.method == method).Select(c => string.Join(",", c.args.Take(1))).ToArray();

        [Fact]
        public void TheFullVersionStaysUnpaidUntilTheStoreMarksItAndThenTheGatesOpen()
        {
            BootPastTheStory(); // a saved game past the story: the offer's quest is done
            var info = Scene.Resolve<IPurchaseInfoProvider>();
            var windows = Scene.Resolve<WindowsContainer>();
            var magics = Scene.Resolve<IMagicsModel>();
            var purchase = Scene.Resolve<ConfigPurchase>();
            var girls = Scene.Resolve<IGirlsProgress>();
            var hudOffer = Scene.Resolve<CafeHudPurchaseModel>();
            // Before the purchase, the cafe HUD shows the offer.
            Assert.True(hudOffer.ShowPurchaseView);
            Assert.False(info.IsFullVersionPurchased);

            // A locked purchasable girl opens the offer; buying from it fails in the store: fader, then the message.
            magics.Cast(Girls.Varya);
            GameHost.RunFrames(2);
            var offer = windows.GetWindow<OfferWindowController>();
            Tap(Find<OfferWindowView>().transform.Find("Purchase").GetComponent<Button>());
            // The fader window appears at once on the tap and is gone two frames later, with the
            // failure message in its place.
            Assert.NotNull(windows.GetWindow<StandardWindowController>());
            GameHost.RunFrames(2);
            Assert.Null(windows.GetWindow<StandardWindowController>());
            Assert.Equal("The purchase could not be completed.", windows.GetWindow<MessageWindowController>().Model.Message);
            Assert.False(info.IsFullVersionPurchased);
            // The failed purchase leaves the same offer controller open.
            Assert.Same(offer, windows.GetWindow<OfferWindowController>());

            GooglePlayIAPManager.Current.MarkPurchased(Purchases.ProductIdFullVersion);
            // Three frames carry the store's purchase through to the info provider and close the
            // offer.
            GameHost.RunFrames(3);
            Assert.True(info.IsFullVersionPurchased);
            Assert.Null(windows.GetWindow<OfferWindowController>());
            // The HUD offer is refreshed by Update, so it is called before its flag is read.
            hudOffer.Update();
            Assert.False(hudOffer.ShowPurchaseView);
            Assert.Contains(AppMetrica.ReportedEvents, e => e.ToString() == "IAP Buy=Magic");
            // Paid: the offer's girls join the cafe (the machines it gives: the day-5 tutorial's test).
            Assert.All(purchase.UnlockableGirls, g => Assert.True(girls.IsGirlAvailable(g)));
            // Once the game is paid, casting the same magic opens no offer.
            magics.Cast(Girls.Varya);
            GameHost.RunFrames(2);
            Assert.Null(windows.GetWindow<OfferWindowController>());
        }

        [Fact]
        public void TheKitchenStatisticsHandlersReportThroughAppMetrica()
        {
            Boot("Cafe", 3);
            // Cleared so that the list below holds only this test's events, in call order.
            AppMetrica.ReportedEvents.Clear();
            Scene.Resolve<GuestStatisticsEventHandler>().SendStarsResultEvent(2);
            Scene.Resolve<DialogsStatisticsEventsHandler>().SendPhraseTap("STORY_TUTORIAL1_DIALOG_5");
            Scene.Resolve<IAPStatisticksEventsHandler>().SendShowFromOfferEvent();
            Scene.Resolve<DayCompleteStatisticsEventHandler>().SendEventDayComplete(QuestIds.Tutorial01);
            var machine = Scene.Resolve<MachineGameCompleteStatisticksEventHandler>();
            machine.SendStartEvent();
            // Start and end come with no frame between them, so the reported time is 0.
            machine.SendEndEvent(MachineTypes.Machine6_Mixer);
            // Sets the money to exactly 500, for example a count of 120 gets 380 added, which
            // gives "Gold Saved=500".
            Scene.Resolve<Money>().Add(500 - Scene.Resolve<Money>().Count);
            Scene.Resolve<MoneyAchiveStatisticsEventsHandler>().SendMoneyEvents();
            Scene.Resolve<MoneySpendStatisticsEventHandler>().SendPurhaseHatEvent(ClothesTypes.Pullover);
            Scene.Resolve<TutorialCookingStatisticsEventsHandler>().SendBakeryEvents(TutorialCookingStatisticsEventsHandler.StatisticBakeryTap);
            Scene.Resolve<TutorialMachinesStatisticsEventHandler>().SendCompleteEvent(MachineTypes.Machine5_Freezer);
            Scene.Resolve<TutorialMagicCookingStatisticsEventsHandler>().SendEremaOrderEvent(2);
            Scene.Resolve<TutorialRoomUpgradeStatisticsHandler>().SendEvent(TutorialRoomUpgradeStatisticsHandler.Start);
            Scene.Resolve<TutorialUnlockRoomStatisticsEventHandler>().SendEvent(TutorialUnlockRoomStatisticsEventHandler.SealTap);

            // The day number is the count of completed tutorial quests and appears in the
            // day-complete event.
            var day = Scene.Resolve<QuestsProgress>().GetCompletedQuests(StorylineIds.Tutorial).Length;
            // The phrase tap reports two events and the machine start reports none, so thirteen
            // calls give thirteen events.
            Assert.Equal(new[]
            {
                "Base Clients=3Star_serve", "Tutorial1 Cat_dialog_=Phrase5_tap", "Tutorial1 Cat_dialog_=Done", "IAP Show=Offer",
                "Story Main=Day " + day + " complete", "Minigame_complete_time Mixer=0", "Gold Saved=500", "Gold_Spend Costumes=Hat_pullover_buy",
                "Tutorial1 Kitchen_stove=Tap", "Tutorial4 Icecream=Complete", "Tutorial2 Erema_order=Pheonix_tap",
                "Tutorial5 Cosmetick=Start", "Tutorial3 Unlock=Seal_tap"
            }, AppMetrica.ReportedEvents.Select(e => e.ToString()));
        }

        [Fact]
        public void TheSpawnerSchedulesGiftsAndTheReminderOnPauseFocusLossAndQuitAndClearsThemOnReturn()
        {
            Boot("Cafe", 3);
            var girls = Scene.Resolve<IGirlsProgress>();
            // Two girls' gifts are pending, due ten minutes apart at tomorrow's noon on the device's wall clock (out of the
            // 9am-9pm window a notification moves to 9am, where the two would fall together).
            var noon = DateTime.UtcNow + (DateTime.Today.AddDays(1).AddHours(12) - DateTime.Now) - Scene.Resolve<ConfigGirls>().GiftPeriodSpan;
            foreach (var (girl, minutes) in new[] { (Girls.Aloynka, 0), (Girls.Varya, 10) })
            {
                girls.SetGirlAvailable(girl);
                girls.SetLastGiftCallTime(girl, noon.AddMinutes(-minutes));
            }
            var config = Scene.Resolve<ConfigNotifications>();
            var (aloynka, varya) = (config.GetNotificationByGirl(Girls.Aloynka).Id, config.GetNotificationByGirl(Girls.Varya).Id);
            var reminder = config.BaseNotifications.Single().Id;
            // What was scheduled: id, title and message.
            string[] Scheduled(string method) =>
                AndroidJavaObject.CallLog.Where(c => c.method == method).Select(c => c.args[0] + " " + c.args[2] + ": " + c.args[3]).ToArray();
            AndroidJavaObject.CallLog.Clear();

            // Pausing schedules one notification per pending gift and one repeating reminder.
            EngineLoop.ApplicationPause(true);
            Assert.Equal(new[] { aloynka + " A gift is ready!: Alyonka has a gift for you.", varya + " A gift is ready!: Varya has a gift for you." },
                Scheduled("SetNotification"));
            Assert.Equal(new[] { reminder + " The cafe is waiting: Guests are coming! Come back to the cafe." }, Scheduled("SetRepeatingNotification"));
            EngineLoop.ApplicationPause(false);
            // Resuming cancels all three, compared sorted because the cancel order is not fixed.
            Assert.Equal(new[] { aloynka, varya, reminder }.Select(id => id.ToString()).OrderBy(id => id), Calls("CancelPendingNotification").OrderBy(id => id));
            EngineLoop.ApplicationFocus(false);
            EngineLoop.ApplicationFocus(true);
            EngineLoop.Quit();
            // Pause, focus loss and quit each schedule the two gifts, 3 × 2 = 6, and resume and
            // focus return each cancel three, 2 × 3 = 6.
            Assert.Equal(6, Calls("SetNotification").Length);
            Assert.Equal(6, Calls("CancelPendingNotification").Length);

            // The notifications test screen schedules from its buttons and clears what it scheduled.
            EngineLoop.Reset();
            var screen = new GameObject("TestWindow").AddComponent<TestWindow>();
            GameHost.RunFrames(1);
            void Press(string name) => screen.transform.Find(name).GetComponent<Button>().onClick.Invoke();
            // The delay field is filled before the buttons are pressed.
            screen.transform.Find("timerText").GetComponent<InputField>().text = "60";
            Press("simpleNotificationButton");
            Press("actionsNotificationButton");
            Assert.Equal(3, AndroidJavaObject.CallLog.Count(c => c.className == "java.util.ArrayList" && c.method == "add"));
            // A tapped action comes back from Java to the manager's object by its id.
            Assert.Equal("notificationsManger", Calls("setGameObject").Distinct().Single());
            // Sending back the second action's identifier must log the second action's handler
            // text.
            screen.transform.Find("notificationsManger").SendMessage("ReciveActionNotificationHandler", Calls("setIdentifier")[1]);
            Assert.Equal("Action2 Pressed", Debug.Messages.Last().message);
            var scheduled = Calls("SetNotification");
            // One notification comes from each of the two buttons pressed.
            Assert.Equal(2, scheduled.Length);
            Press("clearAllNotificationButton");
            // Clearing cancels exactly the ids that the screen scheduled.
            Assert.Equal(scheduled.OrderBy(id => id), Calls("CancelPendingNotification").OrderBy(id => id));
        }

        [Fact]
        public void SoundsPlayThroughMasterAudioAndTheMuteSettingsAreKept()
        {
            Boot("Cafe", 3);
            var playlist = Find<PlaylistController>();
            Assert.Equal("Cafe", playlist.PlaylistName);
            Assert.Equal(PlaylistController.PlaylistStates.Playing, playlist.PlaylistState);
            Sound.Tap.Play();
            // Sound.None plays nothing, so the last sound played is still Tap.
            Sound.None.Play();
            Assert.Equal("Tap", MasterAudio.PlayedSounds.Last().GroupName);
            Assert.True(MasterAudio.PlayedSounds.Last().Audible);

            var settings = Scene.Instantiate<SettingsWindowModel>();
            settings.SetMusic(true);
            // Passing true mutes, which silences the playlists, the playlist controller and the
            // mixer together.
            settings.SetSounds(true);
            Assert.True(MasterAudio.PlaylistsMuted && playlist.PlaylistIsMuted && MasterAudio.MixerMuted);
            Sound.drink.Play();
            // Sounds played while the mixer is muted are still recorded, but marked inaudible.
            Assert.False(MasterAudio.PlayedSounds.Last().Audible);
            // A frame lets the settings save before the reboot.
            GameHost.RunFrames(1);

            GameHost.Boot("Cafe");
            GameHost.RunFrames(3);
            // The new boot applies the saved mutes within three frames.
            Assert.True(MasterAudio.PlaylistsMuted && MasterAudio.MixerMuted);
            Scene.Resolve<AudioManager>().SetSounds(false);
            // Unmuting sounds takes effect at once and leaves the music off.
            Assert.False(MasterAudio.MixerMuted);
            Assert.True(Scene.Instantiate<SettingsWindowModel>().IsMusicOff);
        }

        [Fact]
        public void PauseTimersLeaveOutTheTimeTheApplicationWasPaused()
        {
            Boot("Start", 3);
            var clock = Device; // the project's timers run on the device's clock, held here
            // Once held, the clock only moves when Now is set.
            clock.Hold();
            var timers = GameHost.ProjectContainer.Resolve<PauseTimersModel>();
            var start = clock.Now;
            var running = timers.GetPauseTimer();
            var disabled = timers.GetPauseTimer();
            // A disabled timer does not take paused time out.
            disabled.Disable();
            GameHost.RunFrames(1);

            EngineLoop.ApplicationPause(true);
            clock.Now += TimeSpan.FromMinutes(5);
            EngineLoop.ApplicationPause(false);
            clock.Now += TimeSpan.FromMinutes(1);
            // 5 minutes paused plus 1 minute running makes 6 in all, so the running timer reports
            // 1 and the disabled timer reports all 6.
            Assert.Equal(TimeSpan.FromMinutes(1), running.GetUnPausedTimeSince(start));
            Assert.Equal(TimeSpan.FromMinutes(6), disabled.GetUnPausedTimeSince(start));
        }

        [Fact]
        public void AtTheNextDayAfterTheTargetQuestThePlayerIsAskedToRateTheGame()
        {
            // The target quest is read from the rating config in Resources.
            var target = Resources.Load<ConfigUserRating>("Configs/ConfigUserRating").TargetQuest;
            BootPastTheStory(target); // a saved game on the target quest's day
            Assert.Empty(Calls("ShowAlertOkCancel"));

            // The day's end saves its quest and reloads the active scene, whose new day asks for the rating.
            Scene.Resolve<QuestsProgress>().SetQuestCompleted(new QuestInfo(StorylineIds.Main, target));
            var scenes = GameHost.ProjectContainer.Resolve<IScenesModel>();
            // Targeting the active scene reloads it, and LoadedScenes is cleared so that HasLoaded
            // waits for this reload and not the earlier load.
            scenes.SceneNameTarget = scenes.SceneNameActive;
            GameHost.LoadedScenes.Clear();
            Assert.True(GameHost.RunUntil(() => GameHost.HasLoaded("Cafe"), 60));
            // Two frames let the new day ask for the rating.
            GameHost.RunFrames(2);
            var alert = AndroidJavaObject.CallLog.Single(c => c.method == "ShowAlertOkCancel");
            Assert.Equal("com.fenbemex.AlertManager", alert.className);
            Assert.Equal(new object[] { "Rate the game", "Do you enjoy the game? Please rate it in the store.", "Rate", "Later" }, alert.args.Take(4));

            // SendMessage stands in for the Java side answering OK, which opens the store page for
            // the app's identifier.
            GameObject.Find("AndroidAlert").SendMessage("OnOkButtonPressed");
            Assert.Equal("market://details?id=" + Application.identifier, Application.OpenedUrls.Single());
            // Once the player has answered, the prompt is not offered again.
            Assert.False(DRARITEC.UserRating.UserRatingMain.Instance.TryToShow());
        }

        [Fact]
        public void TheAlertCallsTheJavaBridgeAndHearsItsAnswer()
        {
            Boot("Cafe", 3);
            var alert = AndroidAlertMain.Instance;
            var answers = new List<string>();
            alert.CancelButtonPressed += () => answers.Add("cancel");
            // Besides the five strings, the call passes a sixth argument, a Java object.
            alert.ShowAlertOkCancelNeutral("Title", "Message", "Ok", "Cancel", "Later");
            var call = AndroidJavaObject.CallLog.Single(c => c.className == "com.fenbemex.AlertManager");
            Assert.Equal("ShowAlertOkCancelNeutral", call.method);
            Assert.Equal(new object[] { "Title", "Message", "Ok", "Cancel", "Later" }, call.args.Take(5));
            Assert.IsType<AndroidJavaObject>(call.args[5]);
            // The Java side's cancel answer reaches the event handler once.
            alert.gameObject.SendMessage("OnCancelButtonPressed");
            Assert.Equal(new[] { "cancel" }, answers);
        }
    }
}
