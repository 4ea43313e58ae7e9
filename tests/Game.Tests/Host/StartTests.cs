/*
 * Boots the game from its Start, Logo and Cafe scenes and checks what the first frames set up.
 * That covers the language, the purchase manager, the encrypted prefs and the Start, Empty, Logo,
 * Empty, Cafe chain with its loading progress. It also covers saving progress across a new boot
 * and the localized texts and images. Each test boots, advances frames with RunFrames or with
 * RunUntil, whose second argument caps how long it waits, and reads results through the scenes
 * model, Find and the logged messages. Tests that change the system language or the device locale
 * put them back in finally, so later tests start from English and the host's locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Ui;
using DRARITEC.Purchasing;
using Host;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Scenes;
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;
using Xunit;

using static Game.Tests.TestGame;
namespace Game.Tests.Host
{
    // The start of the game, booted through the host's scene setup as the program does.
    public class StartTests
    {
        /// <summary>
        /// Resolved from the project container on every access, so after a reboot it returns
        /// whatever the current container holds.
        /// </summary>
        private static IScenesModel Scenes => GameHost.ProjectContainer.Resolve<IScenesModel>();

        [Fact]
        public void StartRunsLocalizationPurchasesAndPrefsInitializersThenAsksForLogo()
        {
            // Set before Boot because the Start scene reads the language in its first frame, and
            // Russian is expected while no device locale overrides it.
            Application.systemLanguage = SystemLanguage.Russian;
            // Kept so that finally can restore the locale the host started with.
            var hostLocale = AndroidJavaObject.DeviceLocale;
            // Prefs are first initialized with a different pair, so the read-back below only
            // succeeds if the Start scene initialized them again.
            ZPlayerPrefs.Initialize("not the game's", "password");
            try
            {
                Boot("Start");
                // One frame is enough for the initializers to run and for Start to name Logo as
                // its target, while Logo itself is not loaded yet.
                GameHost.RunFrames(1);

                Assert.Equal(new[] { "Start" }, GameHost.LoadedScenes);
                Assert.Equal("Logo", Scenes.SceneNameTarget);
                Assert.Equal("Russian", Localization.language);
                Assert.True(IAPManager.Instance.Inited);
                Assert.False(GameHost.ProjectContainer.Resolve<IPurchaseInfoProvider>().IsFullVersionPurchased);
                // A value written under the boot's key pair reads back after initializing with the
                // pair on the next line, which shows that pair is the one the Start scene used.
                ZPlayerPrefs.SetString("probe", "written");
                ZPlayerPrefs.Initialize("YOUR_PREFS_PASSWORD", "YOUR_PREFS_SALT");
                Assert.Equal("written", ZPlayerPrefs.GetString("probe"));

                // Logo arrives by way of the Empty scene, as the order in the next assertion
                // shows.
                Assert.True(GameHost.RunUntil(() => GameHost.HasLoaded("Logo"), 20));
                Assert.Equal(new[] { "Start", "Empty", "Logo" }, GameHost.LoadedScenes);

                // A Filipino device locale overrides the system language (the data has no Filipino text: English).
                AndroidJavaObject.DeviceLocale = new CultureInfo("fil-PH");
                // Booting again reruns the initializers with the new locale, whose region gives
                // the logged country PH and whose language code gives fil.
                Boot("Start");
                GameHost.RunFrames(1);
                Assert.Contains((LogType.Log, "Country: PH"), Debug.Messages);
                Assert.Contains((LogType.Log, "Language: fil"), Debug.Messages);
                Assert.Equal("English", Localization.language);
            }
            finally
            {
                Application.systemLanguage = SystemLanguage.English;
                AndroidJavaObject.DeviceLocale = hostLocale;
            }
        }

        [Fact]
        public void ScenesLoadThroughEmptyWithProgressAndTheLoadingWindowFollowsIt()
        {
            // The progress handler is attached right after Boot and before any frame, so the first
            // hop's reports are all recorded.
            Boot("Start");
            var reports = new List<float>();
            Scenes.OnProgressChanged += reports.Add;
            var windowFrames = 0;
            // Stays null until the window first appears, then holds the number of reports made up
            // to that frame.
            int? reportsAtOpen = null;
            Assert.True(GameHost.RunUntil(() =>
            {
                // Once a progress is reported after the loading window opened, the window shows the scenes model's progress.
                var window = Find<LoadingWindowView>();
                // ??= fixes the count at the first frame the window exists and never moves it
                // afterwards.
                if (window != null) reportsAtOpen ??= reports.Count;
                if (window != null && reports.Count > reportsAtOpen)
                {
                    windowFrames++;
                    // Window and model progress must agree to 4 decimal places.
                    Assert.Equal(Scenes.LoadingProgress, window.LoadingProgress, 4);
                }
                return GameHost.HasLoaded("Cafe");
            }, 600));

            Assert.Equal(new[] { "Start", "Empty", "Logo", "Empty", "Cafe" }, GameHost.LoadedScenes);
            // Each hop: Empty fills the first half of the bar, the target the second, and the load ends at 1.
            var hop = new[] { 0.15f, 0.3f, 0.45f, 0.65f, 0.8f, 0.95f, 1f };
            // Reports are rounded to 4 places, and the two hops (to Logo, then to Cafe) give the
            // seven values twice, 14 reports in all.
            Assert.Equal(hop.Concat(hop), reports.Select(p => (float)Math.Round(p, 4)));
            // The window must have matched the model on at least as many frames as one hop has
            // reports, which is 7.
            Assert.True(windowFrames >= hop.Length);
            Assert.Equal(1f, Find<LoadingWindowView>().LoadingProgress);
            // At 1 the window closes itself (the Cafe scene ticks the windows).
            Assert.True(GameHost.RunUntil(() => Find<LoadingWindowView>() == null, 5));
            // Once the window has closed, the scenes model no longer reports a load in progress.
            Assert.False(Scenes.IsLoading);
        }

        [Fact]
        public void LogoPlaysItsVideoThenOpensTheLoadingWindowAndLoadsCafe()
        {
            Boot("Logo");
            // Two frames let the video component open its file and start playing.
            GameHost.RunFrames(2);
            var video = Find<MediaPlayerCtrl>();
            // The language here is English, so the file carries the localized VIDEO_LOGO value
            // logo_en.mp4.
            Assert.Equal("Videos/logo_en.mp4", video.m_strFileName);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, video.GetCurrentState());
            Assert.Null(Find<LoadingWindowView>());

            // The target only switches to Cafe after the video has reached END, as the next line
            // checks.
            Assert.True(GameHost.RunUntil(() => Scenes.SceneNameTarget == "Cafe", 600));
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.END, video.GetCurrentState());
            var window = Find<LoadingWindowView>();
            Assert.NotNull(window);
            Assert.Equal("Loader", window.transform.parent.name);

            Assert.True(GameHost.RunUntil(() => GameHost.HasLoaded("Cafe"), 20));
            Assert.Equal(new[] { "Logo", "Empty", "Cafe" }, GameHost.LoadedScenes);
        }

        [Fact]
        public void ProgressChangedInPlayIsSavedAndReadBackByANewRun()
        {
            // Loads a Cafe scene to change progress, then saves it and reads it back from a fresh
            // boot.
            Boot("Cafe", 1);
            var money = Scene.Resolve<Money>();
            var settings = Scene.Resolve<GameSettings>();
            money.Add(25);
            // SetMusic(true) turns music off, which IsMusicOff reads back after the reboot.
            settings.SetMusic(true);
            GameHost.RunFrames(1);
            // One frame saves the changed money, which clears IsChanged and writes the money key.
            Assert.False(money.IsChanged);
            Assert.True(ZPlayerPrefs.HasKey("KeyProgressMoney"));
            var saved = money.Count;

            // A fresh boot of Cafe must read both the money count and the music setting back from
            // the prefs written above.
            GameHost.Boot("Cafe");
            GameHost.RunFrames(1);
            Assert.Equal(saved, Scene.Resolve<Money>().Count);
            Assert.True(Scene.Resolve<GameSettings>().IsMusicOff);
        }

        [Fact]
        public void LocalizationAnswersPerLanguageAndTheUiLocalizersSetTheirTexts()
        {
            Application.systemLanguage = SystemLanguage.Russian;
            // Russian is only in force while the game boots, and it is restored as soon as the
            // loading window exists.
            try
            {
                Boot("Start");
                Assert.True(GameHost.RunUntil(() => Find<LoadingWindowView>() != null, 600));
            }
            finally
            {
                Application.systemLanguage = SystemLanguage.English;
            }
            var title = Find<LoadingWindowView>().GetComponentInChildren<UiTextLocalizer>();
            // The title was localized in Russian when the window was created.
            Assert.Equal("Загрузка...", title.GetComponent<Text>().text);
            Assert.Equal("logo_ru.mp4", Localization.Get("VIDEO_LOGO"));

            Localization.language = "English";
            Assert.Equal("logo_en.mp4", Localization.Get("VIDEO_LOGO"));
            // A key with no entry comes back unchanged.
            Assert.Equal("NO_SUCH_KEY", Localization.Get("NO_SUCH_KEY"));
            // After the language switch, UpdateText reads the title again in English.
            title.UpdateText();
            Assert.Equal("Loading...", title.GetComponent<Text>().text);

            var price = new GameObject("Price").AddComponent<UiTextCodeLocalizer>();
            // FromJsonOverwrite fills the serialized private key field as a scene would.
            JsonUtility.FromJsonOverwrite("{\"_localizedKey\": \"FULL_VERSION_PRICE\"}", price);
            // The argument fills in the price within the key's text, giving "Full version $1.99".
            price.Localize("$1.99");
            Assert.Equal("Full version $1.99", price.GetComponent<Text>().text);

            var texture = new Texture2D(100, 100);
            var english = Sprite.Create(texture, new Rect(0, 0, 100, 100), Vector2.zero);
            var russian = Sprite.Create(texture, new Rect(0, 0, 100, 100), Vector2.zero);
            english.name = "logo_en.mp4";
            russian.name = "logo_ru.mp4";
            var logo = new GameObject("LogoImage", typeof(Image));
            var image = logo.AddComponent<UiImageLocalizer>();
            // The sprites are listed Russian first, and their names equal the key's localized
            // values, so the English pick shows the localizer chose by the current language and
            // not by list order.
            JsonUtility.FromJsonOverwrite("{\"_key\": \"VIDEO_LOGO\", \"_sprites\": [{\"instanceID\": " + russian.GetInstanceID() +
                                          "}, {\"instanceID\": " + english.GetInstanceID() + "}]}", image);
            // One frame lets the localizer set the image's sprite.
            GameHost.RunFrames(1);
            Assert.Same(english, logo.GetComponent<Image>().sprite);
        }
    }
}
