/*
 * Binds the shared window container, the window view factory and two general windows: a message
 * window that takes data and a standard one.
 */
using PatrolCafe.Ui;
using Zenject;
using UnityEngine;

namespace PatrolCafe.Installers
{
	public class InstallerWindows : Installer<InstallerWindows>
	{
		public override void InstallBindings()
		{
			Container.Bind<WindowsContainer>().AsSingle();
			// Views are built by WindowViewFactoryFromResources from a root set and prefab names,
			// not by the default factory.
			Container.BindFactory<WindowRoots, WindowPrefabNames, IWindowView, WindowViewFactory>().FromFactory<WindowViewFactoryFromResources>();

			Container.BindInitableWindow<MessageWindowController, MessageWindowModel, MessageWindowData>();
			Container.BindWindow<StandardWindowController, StandardWindowModel>();
		}
	}
}
