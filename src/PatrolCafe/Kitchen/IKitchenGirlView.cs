/*
 * View counterpart of the kitchen girl model, with skin support and the same read-only Position
 * plus SetPosition.
 */
using DRARITEC.MVC;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
    public interface IKitchenGirlView : IView, ISkinView
    {
        Vector3 Position { get; }

        void SetPosition(Vector3 position);
    }
}
