/*
 * Sets up the start scene container: a scene model bound only as ISceneModel, so Zenject does not
 * tick it per frame, one shared windows spawner, and two transient initializers.
 */
using PatrolCafe.Ui;

using UnityEngine;

using Zenject;

using Assets.Scripts.Ui;

using UnityUi.Localization;

namespace PatrolCafe.Installers
{
    public class InstallerSceneStart : MonoInstaller<InstallerSceneStart>
    {
        public override void InstallBindings()
        {
            Container.Bind<ISceneModel>().To<SceneModelStart>().AsSingle();

            // Transient: each injection gets a new initializer.
            Container.Bind<LocalizationInitializer>().AsTransient();
            Container.Bind<ZPlayerPrefsInitializer>().AsTransient();
            Container.Bind<WindowsSpawner>().AsSingle();
        }
    }
}
