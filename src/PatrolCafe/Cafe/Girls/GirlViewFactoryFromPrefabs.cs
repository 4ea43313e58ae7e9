using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using Zenject;
using Object = UnityEngine.Object;

namespace PatrolCafe.Cafe.Girls
{
    /// <summary>
    /// Instantiates the girl's prefab from the config at the waypoint, under the init points root.
    /// </summary>
    public class GirlViewFactoryFromPrefabs : IFactory<Girls, WayPoint, GirlView>
    {
        private readonly IConfigGirls _configGirls;
        private readonly IInitPoints _initPoints;

        public GirlViewFactoryFromPrefabs(IConfigGirls configGirls, IInitPoints initPoints)
        {
            _configGirls = configGirls;
            _initPoints = initPoints;
        }

        public GirlView Create(Girls girl, WayPoint initPoint)
        {
            // ConfigGirls throws when the girl has no settings entry.
            var prefab = _configGirls.GetGirlPrefab(girl);
            return Object.Instantiate(prefab, initPoint.Position, initPoint.Rotation, _initPoints.Root);
        }
    }
}
