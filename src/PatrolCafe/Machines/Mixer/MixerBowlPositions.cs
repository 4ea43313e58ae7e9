/*
 * Bowl sides in the mixer; Left is 0, the default.
 */
namespace PatrolCafe.Machines.Mixer
{
    public enum MixerBowlPositions : int
    {
        Left,
        Right
    }
}
