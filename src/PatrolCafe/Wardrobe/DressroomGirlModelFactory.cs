/*
 * Zenject factory that builds a DressroomGirlModel for a given girl.
 */
using PatrolCafe.Cafe.Girls;
using Zenject;

namespace PatrolCafe.Wardrobe
{
    public class DressroomGirlModelFactory : Factory<Girls, DressroomGirlModel>
    {
    }
}
