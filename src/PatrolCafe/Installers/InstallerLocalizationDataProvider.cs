/*
 * Registers the localization data providers with the Zenject container: one shared
 * LocalizationDataProvidersContainer, and one ILocalizationDataProvider that is keyed by a dialog
 * provider type id.
 */
using PatrolCafe.Config;
using Zenject;

namespace PatrolCafe.Installers
{
    public class InstallerLocalizationDataProvider : Installer<InstallerLocalizationDataProvider>
    {
        public override void InstallBindings()
        {
            Container
                .Bind<LocalizationDataProvidersContainer>()
                .AsSingle();

            // A binding with an id only matches injections that ask for that id, so a plain
            // ILocalizationDataProvider injection will not resolve to this provider.
            Container
                .Bind<ILocalizationDataProvider>()
                .WithId(DialogProviderTypes.CurrentMachineTargetIngredient)
                .To<CurrentMachineTargetIngredientLocalizationDataProvider>()
                .AsSingle();



        }
    }
}
