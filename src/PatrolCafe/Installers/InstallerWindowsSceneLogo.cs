/*
 * Binds the logo scene's window spawner and its loading window, and nothing else.
 */
using Assets.Scripts.Ui;
using PatrolCafe.Ui;
using Zenject;

namespace PatrolCafe.Installers
{
	public class InstallerWindowsSceneLogo : Installer<InstallerWindowsSceneLogo>
	{
		public override void InstallBindings()
		{
			Container.Bind<WindowsSpawner>().AsSingle();

			Container.BindWindow<LoadingWindowController, LoadingWindowModel>();
		}
	}
}
