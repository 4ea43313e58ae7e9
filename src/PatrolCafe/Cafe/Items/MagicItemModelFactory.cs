/*
 * Zenject factory that takes an Items value; the container supplies the progress dependency.
 */
using Zenject;

namespace PatrolCafe.Cafe.Items
{
    public class MagicItemModelFactory : Factory<Items, MagicItemModel>
    {
    }
}
