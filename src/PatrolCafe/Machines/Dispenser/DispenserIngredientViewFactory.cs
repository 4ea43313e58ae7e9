using PatrolCafe.Config;
using Zenject;

namespace PatrolCafe.Machines.Dispenser
{
    /// <summary>
    /// Zenject factory type that builds an ingredient view from its id.
    /// </summary>
    public class DispenserIngredientViewFactory : Factory<IngredientId, DispenserIngredientView>
    {
    }
}
