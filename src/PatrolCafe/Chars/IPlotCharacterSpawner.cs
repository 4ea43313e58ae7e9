/*
 * Checks whether a plot character can be spawned, spawns it at an initial way point, and returns
 * its moveable model.
 */
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Chars
{
    public interface IPlotCharacterSpawner
    {
        bool CanSpawnPlotCharacter(Characters character);
        IMoveableModel GetPlotCharacter(Characters character);
        void SpawnPlotCharacter(Characters character, WayPoint initPoint);
    }
}
