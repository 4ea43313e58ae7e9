/*
 * Sets up the logo scene container: the scene model, which Zenject ticks every frame as ITickable
 * and ILateTickable, the logo model and controller, and the logo window bindings.
 */
using PatrolCafe.LogoScene;

using Zenject;

namespace PatrolCafe.Installers
{
    public class InstallerSceneLogo : MonoInstaller<InstallerSceneLogo>
    {
        public override void InstallBindings()
        {
            Container.Bind<ISceneModel, ITickable, ILateTickable>().To<SceneModelLogo>().AsSingle();
            Container.Bind<LogoModel>().AsSingle();
            Container.Bind<LogoController>().AsSingle();
            
            Container.Install<InstallerWindowsSceneLogo>();
        }
    }
}
