/*
 * Exposes the serialized idle points and a bar counter way point rebuilt from the transform's
 * current position and rotation on each read.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlsNavigationView : BaseViewMonoBehaviour, IGirlsNavigation
    {
        [SerializeField]
        private GirlsPoint[] _idlePoints;
        
        [SerializeField]
        private Transform _barCounter;

        public IEnumerable<IGirlsPoint> IdlePoints => _idlePoints;
        public WayPoint BarCounterPoint => new WayPoint(_barCounter.position, _barCounter.rotation);
    }
}
