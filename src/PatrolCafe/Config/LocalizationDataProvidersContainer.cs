/*
 * Resolves an ILocalizationDataProvider from the Zenject container, using the provider type as the
 * binding id, and returns that provider's values.
 */
using Zenject;

namespace PatrolCafe.Config
{
    public class LocalizationDataProvidersContainer
    {
        private readonly DiContainer _diContainer;

        #region constructors

        public LocalizationDataProvidersContainer(DiContainer container)
        {
            _diContainer = container;
        }

        #endregion

        #region public

        public string[] GetLocalizationData(DialogProviderTypes providerType)
        {
            // Needs a binding with this id, since Zenject throws on resolve when none matches.
            var provider = _diContainer.ResolveId<ILocalizationDataProvider>(providerType);

            return provider.GetLocalValues();
        }

        #endregion
    }
}
