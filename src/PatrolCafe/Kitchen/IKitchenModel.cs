/*
 * Kitchen environment model: it extends the environment contract with the current order, the
 * selected recipe and machine, a state from KitchenModelStates, a settable tutorial recipe and
 * back-button flag, and place positions looked up by type after SetKitchenPlaces.
 */
using PatrolCafe.Config;
using PatrolCafe.Environment;
using PatrolCafe.Orders;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
    public interface IKitchenModel : IEnvironmentModel
    {
        IOrder Order { get; set; }

        void SetKitchenPlaces(IEnumerable<KitchenPlace> kitchenPlaces);

        RecipeId SelectedRecipe { get; }

        RecipeId TutorialAllowedRecipe { get; set; }

        Vector3 GetKitchenPlacePosition(KitchenPlaceTypes type);

        MachineTypes SelectedMachine { get; }

        KitchenModelStates State { get; }

        bool IsButtonBackAllowed { get; set; }
    }
}
