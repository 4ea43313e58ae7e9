/*
 * Zenject factory that builds a WardrobeBonus from a bonus type and a coefficient.
 */
using PatrolCafe.Cafe.Girls;
using Zenject;

namespace PatrolCafe.Wardrobe
{
    public class WardrobeBonusFactory : Factory<ClothesBonusTypes, float, WardrobeBonus>
    {
    }
}
