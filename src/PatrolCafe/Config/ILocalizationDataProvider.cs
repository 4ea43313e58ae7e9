/*
 * Returns the localization values as a string array.
 */
namespace PatrolCafe.Config
{
    public interface ILocalizationDataProvider
    {
        string[] GetLocalValues();
    }
}
