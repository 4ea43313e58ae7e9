/*
 * Zenject factory type that builds a DispenserIngredient model from an id and its controller.
 */
using PatrolCafe.Config;
using Zenject;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredientFactory : Factory<
        IngredientId,
        DispenserIngredientController,
        DispenserIngredient>
    {
    }
}
