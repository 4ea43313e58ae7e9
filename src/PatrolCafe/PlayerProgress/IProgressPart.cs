/*
 * A progress part with a change flag and a call to reset it.
 */
namespace PatrolCafe.PlayerProgress
{
    public interface IProgressPart
    {
        bool IsChanged { get; }

        void ResetIsChanged();
    }
}
