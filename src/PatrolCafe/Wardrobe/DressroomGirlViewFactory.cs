/*
 * Zenject factory that builds a DressroomGirlView for a given girl.
 */
using PatrolCafe.Cafe.Girls;
using Zenject;

namespace PatrolCafe.Wardrobe
{
    public class DressroomGirlViewFactory : Factory<Girls, DressroomGirlView>
    {
        
    }
}
