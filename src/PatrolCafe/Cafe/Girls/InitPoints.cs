using System.Linq;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    /// <summary>
    /// Scene object listing the waitresses' start points; spawned girls are parented to its root.
    /// </summary>
    public class InitPoints : MonoBehaviour, IInitPoints
    {
        [SerializeField] private Transform _root;
        [SerializeField] private InitPoint[] _points;

        public Transform Root => _root;

        public WayPoint GetPointByGirl(Girls girl)
        {
            var point = _points.FirstOrDefault(x => x.Girl == girl);

            if (point == null)
            {
                throw new UnityException(string.Format("There is no init point for {0}.", girl));
            }

            return point.Point;
        }
    }
}
