/*
 * Zenject factories that build ingredient controllers from views and ingredient models from an id
 * and a controller.
 */
using PatrolCafe.Config;
using Zenject;

namespace PatrolCafe.Machines.Freezer
{
    public class FreezerIngredientControllerFactory : Factory<FreezerIngredientView, FreezerIngredientController> {}

    public class FreezerIngredientFactory : Factory<IngredientId, FreezerIngredientController, FreezerIngredient> {}
}
