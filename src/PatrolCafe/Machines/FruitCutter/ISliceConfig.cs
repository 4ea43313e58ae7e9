/*
 * Animation settings for a slice cut: x and y movement, a rotation offset and a time.
 */
namespace PatrolCafe.Machines.FruitCutter
{
    public interface ISliceConfig
    {
        float AnimationMoveX { get; }
        float AnimationMoveY { get; }
        float AnimationRotateOffset { get; }
        float AnimationTime { get; }
    }
}
