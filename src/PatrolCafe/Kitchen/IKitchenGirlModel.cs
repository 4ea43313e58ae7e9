/*
 * Model of a kitchen girl combining IModel and ISkinModel; Position is read-only here and changes
 * through SetPosition.
 */
using DRARITEC.MVC;
using PatrolCafe.Wardrobe;
using UnityEngine;
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Kitchen
{
    public interface IKitchenGirlModel : IModel, ISkinModel
    {
        Girls Girl { get; }
        Vector3 Position { get; }

        void SetPosition(Vector3 position);
    }
}
