/*
 * Zenject factory that creates a GirlModel for a given girl.
 */
using Zenject;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlModelFactory : Factory<Girls, GirlModel>
    {
    }
}
