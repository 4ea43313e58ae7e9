/*
 * View of the kitchen girls acting as a root, exposing an initial place provider and a sequence of
 * KitchenGirlPlace, the same type IKitchenGirlsModel.SetPlaces accepts.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
    public interface IKitchenGirlsView : IView, IRoot
    {
        KitchenGirlPlaceProvider InitPlace { get; }
        IEnumerable<KitchenGirlPlace> Places { get; }
    }
}
