/*
 * Inspector asset for reward values, including per-level cooking awards and per-machine cooking
 * durations.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config
{
  public class ConfigAwards : ScriptableObject
  {
    public int MoneyAward;
    public float FlopDelay;
    public List<CookingLevelAward> CookingLevelAwards = new List<CookingLevelAward>();

    [SerializeField]
    private List<MachineCookingDuration> _machineCookingDurations = new List<MachineCookingDuration>();

    public MachineCookingDuration GetMachineCookingDuration(MachineTypes machineType)
    {
      // An unlisted machine type gets a new entry added to the asset's list, so lookups never
      // return null and repeated calls reuse that entry.
      var result = _machineCookingDurations.FirstOrDefault(mcd => mcd.MachineType == machineType);
      if (result == null)
      {
        result = new MachineCookingDuration(machineType);
        _machineCookingDurations.Add(result);
      }

      return result;
    }

    public float GetMachineCookingDurationValue(MachineTypes machineType)
    {
      return GetMachineCookingDuration(machineType).Duration;
    }
  }
}
