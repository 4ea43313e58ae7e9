/*
 * Project-wide installer for scenes, UTC time, pause timers, the audio playlist, statistics and
 * purchases. It also creates the persistent UI canvas and then installs the window bindings
 * through InstallerWindows.
 */
using PatrolCafe.Audio;
using PatrolCafe.Purchasing;
using PatrolCafe.Scenes;
using PatrolCafe.Statistic;
using PatrolCafe.Statistic.AppMetrica;
using PatrolCafe.Time;
using PatrolCafe.Ui;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Installers
{
    public class InstallerProject : MonoInstaller<InstallerProject>
    {
        [SerializeField]
        private GameObject _prefabCanvas;

        public override void InstallBindings()
        {
            // Zenject's tick manager collects ITickable and ILateTickable bindings, so the single
            // ScenesModel receives Tick and LateTick every frame.
            Container
                .Bind<IScenesModel, ITickable, ILateTickable>()
                .To<ScenesModel>()
                .AsSingle();

            Container
                .Bind<IScenesController>()
                .To<ScenesController>()
                .AsSingle();

            Container
                .Bind<IScenesView>()
                .To<ScenesView>()
                .AsSingle();


            Container
                .Bind<ITimeProvider>()
                .To<TimeProviderUtc>()
                .AsSingle();

            // Bound as ITickable as well, so the same instance receives per-frame ticks.
            Container
                .Bind<PauseTimersModel, ITickable>()
                .To<PauseTimersModel>()
                .AsSingle();

            // WhenInjectedInto limits this binding: IOldController resolves to
            // PauseTimersController only inside PauseTimersModel.
            Container
                .Bind<DRARITEC.MVC.IOldController>()
                .To<PauseTimersController>()
                .AsSingle()
                .WhenInjectedInto<PauseTimersModel>();

            // No scope is given, so the default transient scope applies and each injection creates
            // a new GameObject that carries a PauseTimersView.
            Container
           .Bind<PauseTimersView>()
           .FromMethod(ic =>
           {
               return new GameObject(
                   "PauseTimersView",
                   typeof(PauseTimersView))
               .GetComponent<PauseTimersView>();
           });

            Container.BindFactory<PauseTimer, PauseTimerFactory>();


            //Audio
            Container
                .Bind<PlaylistController>()
                .AsSingle();

            Container
                .Bind<PlaylistView>()
                .AsSingle();

            Container
                .Bind<PlaylistModel>()
                .AsSingle();



            Container.Bind<AppStatistic>().AsSingle();

            Container
                .Bind<IStatisticSender>()
                .To<YandexMetricaSender>()
                .AsSingle();
            // One Purchases instance serves all three contracts.
            Container
                .Bind<IPurchasesInitializer,
                IPurchaseInfoProvider,
                Purchases>()
                .To<Purchases>()
                .AsSingle();


            InstallCanvas();
            InstallerWindows.Install(Container);
        }

        /// <summary>
        /// Runs during binding, so the canvas exists before any window binding is resolved.
        /// </summary>
        private void InstallCanvas()
        {
            var canvas = Instantiate(_prefabCanvas);
            // Keeps the canvas and its window roots alive across scene loads.
            DontDestroyOnLoad(canvas);

            // Searches the canvas and its children; this one component is bound under both window
            // interfaces.
            var windowView = canvas.GetComponentInChildren<WindowViewRootProvider>();
            Container
                .Bind<IWindowViewRootProvider, IWindowViewsProvider>()
                .FromInstance(windowView);
        }
    }
}
