/*
 * Resolves kitchen girl prefabs and girl types through two lists: Settings maps a machine to a
 * girl, and Prefabs maps a girl to a KitchenGirlPrefab. Machine-based lookups chain both lists, so
 * a machine needs an entry in each one. Missing entries throw a NullReferenceException with a
 * message instead of returning null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigGirlsKitchen : ScriptableObject, IGirlKitchenProvider
    {
        public List<KitchenGirlPrefab> Prefabs = new List<KitchenGirlPrefab>();
        public List<MachinesGirl> Settings = new List<MachinesGirl>();

        #region public

        public GameObject GetGirlPrefabByMachineType(MachineTypes machine)
        {
            var settings = GetPrefabByMachine(machine);
            return settings.Prefab;
        }

        public GameObject GetGirlPrefabByGirl(Girls girl)
        {
            var settings = GetPrefabByGirl(girl);
            return settings.Prefab;
        }

        /// <summary>
        /// Returns the Girl of the prefab entry; it always equals the girl from the Settings entry,
        /// because GetPrefabByGirl searched by that girl.
        /// </summary>
        public Girls GetGirlTypeByMachineType(MachineTypes machine)
        {
            var settings = GetPrefabByMachine(machine);
            return settings.Girl;
        }

        /// <summary>
        /// The first Settings entry for the machine wins; the girl it names must also have an entry
        /// in Prefabs, or the second lookup throws.
        /// </summary>
        private KitchenGirlPrefab GetPrefabByMachine(MachineTypes machine)
        {
            var setting = Settings.FirstOrDefault(x => x.Machine == machine);
            if (setting == null)
            {
                throw new NullReferenceException(string.Format("There is no GirlKitchen settings for machine {0}", machine.ToString()));
            }

            var prefab = GetPrefabByGirl(setting.Girl);

            return prefab;
        }

        private KitchenGirlPrefab GetPrefabByGirl(Girls girl)
        {
            // The first matching prefab entry wins, so duplicates for the same girl are ignored.
            var settings = Prefabs.FirstOrDefault(x => x.Girl == girl);
            if (settings == null)
            {
                throw new NullReferenceException(string.Format("GirlKitchen prefab for {0} is not set. Check GirlsKitchen config.", girl));
            }

            return settings;
        }
        #endregion
    }
}
