/*
 * Player progress of machine unlocks: a check and an unlock call per machine type.
 */
using PatrolCafe.Kitchen;

namespace PatrolCafe.PlayerProgress
{
    public interface IMachinesProgress
    {
        bool IsUnlocked(MachineTypes machine);

        void Unlock(MachineTypes machine);
    }
}
