/*
 * Model for anything moved along way points: position, a move-complete flag with its setter, and
 * Destroy.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Chars
{
    public interface IMoveableModel : IModel
    {
        Vector3 Position { get; }
        bool IsMoveComplete { get; }

        void SetWayPoints(WayPoint[] wayPoints);
        void SetIsMoveComplete(bool isMoveComplete);
        void Destroy();
    }
}
