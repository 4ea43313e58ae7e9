/*
 * Maps kitchen machine types to girls and to girl prefabs, and maps girls to their prefabs.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config
{
    public interface IGirlKitchenProvider
    {
        Girls GetGirlTypeByMachineType(MachineTypes machine);
        GameObject GetGirlPrefabByGirl(Girls girl);
        GameObject GetGirlPrefabByMachineType(MachineTypes machine);
    }
}
