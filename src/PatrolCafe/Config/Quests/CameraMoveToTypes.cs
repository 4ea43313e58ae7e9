/*
 * Targets a camera move can go to; None is 0.
 */
namespace PatrolCafe.Config.Quests
{
    public enum CameraMoveToTypes
    {
        None,
        Waypoint,
        Guest,
        Character,
        PlotCharacters
    }
}
