/*
 * Model for all kitchen girls, keyed by machine type in a dictionary, so each machine maps to at
 * most one girl model.
 */
using DRARITEC.MVC;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
    public interface IKitchenGirlsModel : IModel
    {
        Dictionary<MachineTypes, IKitchenGirlModel> GirlsModels { get; }

        void SetPlaces(IEnumerable<KitchenGirlPlace> places);
        void SetGirlsModels(Dictionary<MachineTypes, IKitchenGirlModel> models);
        /// <summary>
        /// Moves the girl keyed by machineType toward the place of placeType over the given
        /// duration.
        /// </summary>
        void MoveGirl(MachineTypes machineType, KitchenPlaceTypes placeType, float duration);
    }
}
