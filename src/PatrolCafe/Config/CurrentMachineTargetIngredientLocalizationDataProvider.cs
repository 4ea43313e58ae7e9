/*
 * Supplies localization values for the target ingredient of the kitchen's currently selected
 * machine. GetLocalValues gets the machine for the kitchen model's SelectedMachine from the
 * container and reads its TargetIngredient. It then finds that ingredient's entry in
 * ConfigIngredients and returns a one-element array holding the localized declension text. The
 * three dependencies are injected once and only read afterwards.
 */
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using UnityEngine;

using UnityUi.Localization;

namespace PatrolCafe.Config
{
    public class CurrentMachineTargetIngredientLocalizationDataProvider: ILocalizationDataProvider
    {
        private readonly ConfigIngredients _configIngredients;
        private readonly IKitchenModel _kitchenModel;
        private readonly MachinesContainer _machineContainer;

        #region constructors

        public CurrentMachineTargetIngredientLocalizationDataProvider(ConfigIngredients configIngredients,
                                                                      IKitchenModel kitchenModel,
                                                                      MachinesContainer machineContainer)
        {
            _configIngredients = configIngredients;
            _kitchenModel = kitchenModel;
            _machineContainer = machineContainer;
        }

        #endregion

        #region public

        public string[] GetLocalValues()
        {
            var machineModel = _machineContainer.GetMachine(_kitchenModel.SelectedMachine);
            var ingredient = machineModel.TargetIngredient;

            // With no target ingredient it logs a message and returns null, so callers must handle
            // a null array.
            if (ingredient == null)
            {
                Debug.Log("Target ingredient does not exists in current machine!");
                return null;
            }

            // The id must exist in ConfigIngredients, because the entry found here is dereferenced
            // on the next line.
            var ingredientConfig = _configIngredients.GetIngredientById(ingredient.Id);

            return new[] {Localization.Get(ingredientConfig.DeclensionLocKey)};
        }

        #endregion
    }
}
