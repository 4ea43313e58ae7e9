/*
 * Routes plot character requests to the first registered spawner that claims the character, so
 * list order decides which spawner wins when several can.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Chars
{
  public class PlotCharacterProvider
  {
    private readonly List<IPlotCharacterSpawner> _plotCharacterSpawners;
    public PlotCharacterProvider(List<IPlotCharacterSpawner> plotCharacterSpawners)
    {
      _plotCharacterSpawners = plotCharacterSpawners;
    }

    public IMoveableModel GetPlotCharacter(Characters character)
    {
      var plotCharacterSpawner = GetPlotCharacterSpawner(character);
      // A claiming spawner may still return null; CharacterContainer does so when no instance
      // exists yet.
      return plotCharacterSpawner.GetPlotCharacter(character);
    }
    
    public void SpawnPlotCharacter(Characters character, WayPoint initPoint)
    {
      var plotCharacterSpawner = GetPlotCharacterSpawner(character);
      plotCharacterSpawner.SpawnPlotCharacter(character, initPoint);
    }

    private IPlotCharacterSpawner GetPlotCharacterSpawner(Characters character)
    {
      var plotCharacterSpawner = _plotCharacterSpawners.FirstOrDefault(x => x.CanSpawnPlotCharacter(character));
      if (plotCharacterSpawner == null)
      {
        // Fails with a formatted NullReferenceException instead of returning null, so callers
        // never receive a null spawner.
        throw new NullReferenceException(string.Format("Can't find appropriate plot spawner for {0}", character));
      }

      return plotCharacterSpawner;
    }
  }
}
