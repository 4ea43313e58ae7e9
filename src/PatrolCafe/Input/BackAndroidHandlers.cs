/*
 * Categories of Android back-button handler: windows, kitchen or the application itself.
 */
namespace PatrolCafe.Input
{
    public enum BackAndroidHandlers : int
    {
        Windows,
        Kitchen,
        Application
    }
}
