/*
 * Pending progress that MergeToPermanent writes into permanent state through Merge, then clears
 * with Reset.
 */
namespace PatrolCafe.PlayerProgress
{
    public abstract class BaseTempProgress : ITempProgress
    {
        public abstract void Reset();
        protected abstract void Merge();

        public void MergeToPermanent()
        {
            Merge();
            Reset();
        }
    }
}
