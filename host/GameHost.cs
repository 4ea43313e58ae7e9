// The host's scene setup (plays Unity's part): registers the game's scenes, boots the engine with the project
// context and a first scene, and runs frames. The program and the tests both start the game through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using DRARITEC.Audio;
using PatrolCafe;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Installers;
using PatrolCafe.LogoScene;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Zenject;

namespace Host
{
    public static class GameHost
    {
        public const string StartScene = "Start";

        /// <summary>Names of the scenes loaded since the last Boot, in order.</summary>
        public static readonly List<string> LoadedScenes = new List<string>();

        public static DiContainer ProjectContainer => ProjectContext.Instance.Container;

        /// <summary>The container of the active scene's SceneContext (null when the scene has none).</summary>
        public static DiContainer SceneContainer
        {
            get
            {
                var active = SceneManager.GetActiveScene();
                foreach (var context in UnityEngine.Object.FindObjectsOfType<SceneContext>())
                    if (context.gameObject.scene == active) return context.Container;
                return null;
            }
        }

        /// <summary>The scenes as the game's build settings list them; each builds what its scene file holds.</summary>
        public static void Register()
        {
            SceneManager.Register("Start", BuildStart);
            SceneManager.Register("Empty", scene => { });
            SceneManager.Register("Logo", BuildLogo);
            SceneManager.Register("Cafe", CafeScene.Build);
            SceneManager.Register(IapDemoScene.Name, IapDemoScene.Build);
            SceneManager.Register(TestMachinesScene.Name, TestMachinesScene.Build);
        }

        /// <summary>
        /// A fresh start, as launching the app: the engine and the game's static state reset, the objects Unity's
        /// project keeps across scenes made, the project context built, then the scene queued (it loads in the
        /// first frame). Application.persistentDataPath and Resources.Root stay as the caller set them.
        /// </summary>
        public static void Boot(string scene = StartScene)
        {
            ProjectContext.Reset();
            EngineLoop.Reset();
            ResetStatic("DRARITEC.Purchasing.IAPManager", "_instance");
            ResetStatic("UnityUi.Localization.Localization", "_texts");
            if (!SceneManager.RegisteredScenes.Contains(StartScene)) Register();
            AnimatorControllers.Install();
            if (!SceneManager.RegisteredScenes.Contains(scene))
                throw new ArgumentException("Unknown scene '" + scene + "'; registered: " + string.Join(", ", SceneManager.RegisteredScenes));

            LoadedScenes.Clear();
            SceneManager.sceneLoaded += (s, mode) => LoadedScenes.Add(s.name);

            CreatePersistentObjects();
            _ = ProjectContext.Instance; // the project context first, as Unity makes it before the first scene context
            SceneManager.LoadScene(scene);
        }

        public static void RunFrames(int count) => EngineLoop.RunFrames(count);

        /// <summary>Runs frames until the condition holds (checked before each frame) or maxFrames ran; answers the condition.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
        {
            for (var i = 0; i < maxFrames && !condition(); i++)
            {
                if (EngineLoop.QuitRequested) break;
                EngineLoop.RunFrame();
            }
            return condition();
        }

        /// <summary>
        /// A scene opened directly (--scene NAME, like pressing Play on it) finds the Start scene's initializers not run and
        /// the scenes model not knowing it, but its code relies on both (the HUD reads the full version's price, a finished
        /// day reloads the active scene): run them as SceneModelStart does, and name the active scene.
        /// </summary>
        public static void StartAsFirstScene(Scene scene)
        {
            if (LoadedScenes.Count != 0) return;
            new UnityUi.Localization.LocalizationInitializer().Init();
            ProjectContainer.Resolve<PatrolCafe.Purchasing.IPurchasesInitializer>().Init();
            new ZPlayerPrefsInitializer().Init();
            ProjectContainer.Resolve<PatrolCafe.Scenes.IScenesModel>().SceneNameActive = scene.name;
        }

        /// <summary>True when the scene has loaded since the last Boot.</summary>
        public static bool HasLoaded(string scene) => LoadedScenes.Contains(scene);

        // ---- scenes ----

        private static void BuildStart(Scene scene)
        {
            var context = NewSceneContext<InstallerSceneStart>();
            new GameObject("SceneStarter").AddComponent<SceneStarter>();
            context.Run();
        }

        private static void BuildLogo(Scene scene)
        {
            StartAsFirstScene(scene);
            var context = NewSceneContext<InstallerSceneLogo>();
            new GameObject("SceneStarter").AddComponent<SceneStarter>();
            // The logo's video player is the blank MediaPlayerCtrl child the view's _mediaPlayerCtrl field gets.
            var logo = new GameObject("Logo");
            var view = logo.AddComponent<LogoView>();
            logo.AddComponent<ZenjectBinding>().Components = new Component[] { view };
            context.Run();
        }

        private static SceneContext NewSceneContext<TInstaller>() where TInstaller : MonoInstaller
        {
            var go = new GameObject("SceneContext");
            var context = go.AddComponent<SceneContext>();
            context.Installers.Add(go.AddComponent<TInstaller>());
            return context;
        }

        // ---- what the project keeps across scenes ----

        /// <summary>The event system, the MasterAudio object with its groups, buses and playlists, and the navigation areas.</summary>
        private static void CreatePersistentObjects()
        {
            var eventSystem = new GameObject("EventSystem", typeof(EventSystem));
            UnityEngine.Object.DontDestroyOnLoad(eventSystem);

            var audio = new GameObject("MasterAudio");
            var masterAudio = audio.AddComponent<MasterAudio>();
            masterAudio.CreateBus("3dSfx");
            masterAudio.CreateBus("Kitchen_3dSfx");
            foreach (var sound in Enum.GetNames(typeof(Sound)))
                if (sound != nameof(Sound.None)) masterAudio.CreateGroup(sound);
            masterAudio.musicPlaylists.Add(new MasterAudio.Playlist { playlistName = "Cafe" });
            masterAudio.musicPlaylists.Add(new MasterAudio.Playlist { playlistName = "Kitchen" });
            UnityEngine.Object.DontDestroyOnLoad(audio);

            var playlist = new GameObject("PlaylistController", typeof(PlaylistController));
            UnityEngine.Object.DontDestroyOnLoad(playlist);

            foreach (RoomTypes room in Enum.GetValues(typeof(RoomTypes)))
                if (room != RoomTypes.None) NavMesh.RegisterArea(room.ToString());
        }

        /// <summary>Clears a static field of the game, as a new process would find it.</summary>
        private static void ResetStatic(string typeName, string field)
        {
            var type = typeof(SceneStarter).Assembly.GetType(typeName, true);
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
    }
}
