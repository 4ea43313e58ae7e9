/*
 * Temporary progress that can be reset or merged into permanent progress.
 */
namespace PatrolCafe.PlayerProgress
{
    public interface ITempProgress
    {
        void Reset();
        void MergeToPermanent();
    }
}
