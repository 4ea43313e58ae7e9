/*
 * Keeps a change flag for one part of player progress: subclasses raise IsChanged when they change
 * their data, and a caller clears it with ResetIsChanged.
 */
namespace PatrolCafe.PlayerProgress
{
    /// <inheritdoc />
    public abstract class BaseProgressPart : IProgressPart
    {
        protected BaseProgressPart()
        { }
        
        /// <inheritdoc />
        public bool IsChanged { get; protected set; }

        /// <inheritdoc />
        public void ResetIsChanged()
        {
            IsChanged = false;
        }
    }
}
