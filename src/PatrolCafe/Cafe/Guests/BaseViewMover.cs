/*
 * Declares what a guest's movement view must offer: walk along a set of waypoints at a given speed
 * and report when moving has finished or rotation is still going on. The per-frame hooks are empty
 * by default.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public abstract class BaseViewMover : MonoBehaviour, IView
    {
        public abstract bool FinishedMoving { get; }
        public abstract bool IsRotating { get; }

        public abstract void MoveTo(WayPoint[] waypoints);
        
        public abstract void SetSpeed(float speed);

        protected BaseViewMover()
        {
        }

        public virtual void DoUpdate()
        {
        }

        public virtual void DoLateUpdate()
        {
        }
    }
}
