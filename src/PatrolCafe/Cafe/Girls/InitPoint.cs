using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    /// <summary>
    /// Scene marker for the point where a waitress appears.
    /// </summary>
    public class InitPoint : MonoBehaviour, IInitPoint
    {
        [SerializeField] private Girls _girl;

        public Girls Girl => _girl;
        public WayPoint Point => new WayPoint(transform.position, transform.rotation);
    }
}
