/*
 * Player progress for the girls: one experience and level value, and per girl a level,
 * availability, cloth, hair and the time of the last gift call.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Wardrobe;
using System;

namespace PatrolCafe.PlayerProgress
{
    public interface IGirlsProgress
    {
        int Experience { get; }
        int Level { get; }

        void IncreaseExp(int count);
        int GetGirlLevel(Girls girl);
        void IncreaseLevel();
        /// <summary>
        /// Takes only the girl, with no level argument, unlike the cloth and hair setters.
        /// </summary>
        void UpdateGirlLevel(Girls girl);

        bool IsGirlAvailable(Girls girl);
        void SetGirlAvailable(Girls girl);

        ClothesTypes GetGirlCloth(Girls girl);
        void SetGirlCloth(Girls girl, ClothesTypes cloth);

        ClothesTypes GetGirlHair(Girls girl);
        void SetGirlHair(Girls girl, ClothesTypes hair);

        DateTime GetLastGiftCallTime(Girls girl);
        void SetLastGiftCallTime(Girls girl, DateTime dateTime);
    }
}
