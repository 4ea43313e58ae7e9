/*
 * Exposes a cooking level award and its number, and accepts a normalized cooking duration through
 * a setter.
 */
using PatrolCafe.Config;

namespace PatrolCafe.Orders
{
    public interface ICookingLevelAwardProvider
    {
        CookingLevelAward LevelAward { get; }
        int LevelAwardNum { get; }

        void SetNormalizedCookingDuration(float normalizedDuration);
    }
}
