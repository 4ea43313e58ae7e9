/*
 * Player progress of owned magic items, with a check and an add per item.
 */
using PatrolCafe.Cafe.Items;

namespace PatrolCafe.PlayerProgress
{
    public interface IMagicItemsProgress
    {
        bool HasItem(Items item);
        void AddItem(Items item);
    }
}
