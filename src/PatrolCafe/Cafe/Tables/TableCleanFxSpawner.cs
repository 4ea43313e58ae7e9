/*
 * Looks up the effect prefab configured for a cleaning type and instantiates it at a world
 * position under the shared effect root, with identity rotation.
 */
using PatrolCafe.Config;

using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TableCleanFxSpawner
    {
        private readonly ConfigTables _configTables;
        private readonly ITableCleanFxPlace _fxPlace;
        
        public TableCleanFxSpawner(ConfigTables configTables, ITableCleanFxPlace fxPlace)
        {
            _configTables = configTables;
            _fxPlace = fxPlace;
        }

        public void SpawnCleanFx(TableCleanTypes cleanType, Vector3 position)
        {
            var prefab = _configTables.GetFxByCleanType(cleanType);
            // A cleaning type with no configured prefab shows no effect at all, and no error is
            // raised.
            if (prefab == null) return;
            var parent = _fxPlace.Root;
            Object.Instantiate(prefab, position,Quaternion.identity, parent);
        }
    }
}
