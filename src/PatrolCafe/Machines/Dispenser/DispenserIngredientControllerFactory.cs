/*
 * Zenject factory type that builds a DispenserIngredientController from a view.
 */
using PatrolCafe.Config;
using Zenject;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredientControllerFactory : Factory<
        DispenserIngredientView,
        DispenserIngredientController>
    {
    }
}
