/*
 * Tracks a changed flag that only SetChanged raises and only ResetChanged clears; the class holds
 * no other state.
 */
namespace PatrolCafe.Config
{
    public abstract class BaseChangable
    {
        #region public

        public bool IsChanged { get; private set; }

        public void SetChanged()
        {
            IsChanged = true;
        }

        public void ResetChanged()
        {
            IsChanged = false;
        }

        #endregion
    }
}
