/*
 * Player money: a count, Add, and a Substract that returns a bool, plus reached-point amounts.
 */
namespace PatrolCafe.PlayerProgress
{
    public interface IMoney
    {
        int Count { get; }

        void Add(int addCount);
        bool Substract(int substractCount);
        void AddReachedPoint(int amount);
        bool HasReachedPoint(int amount);
    }
}
