/*
 * Girl config: roam idle call period, rotation speed, and per-girl view prefabs and tool objects.
 */
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Config
{
    public interface IConfigGirls
    {
        float RoamIdleCallPeriod { get; }
        float RotationSpeed { get; }

        GirlView GetGirlPrefab(Girls girl);
        GameObject GetTool(GirlTools tool, Girls girl);
    }
}
