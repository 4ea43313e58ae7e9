/*
 * Registers the dynamic tutorial container and the ingredients-lack tutorial as single instances
 * under IDynamicTutorial.
 */
using PatrolCafe.DynamicTutorial;
using Zenject;

namespace PatrolCafe.Installers
{
  public class InstallerDynamicTutorials : Installer<InstallerDynamicTutorials>
  {
    public override void InstallBindings()
    {
      Container.Bind<DynamicTutorialsContainer>().AsSingle();
      Container.Bind<IDynamicTutorial>().To<IngredientsLackDynamicTutorial>().AsSingle();
    }
  }
}
