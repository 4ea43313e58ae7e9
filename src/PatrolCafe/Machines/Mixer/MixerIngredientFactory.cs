/*
 * Zenject factory that creates a MixerIngredient model from an ingredient id and its controller.
 */
using PatrolCafe.Config;
using Zenject;

namespace PatrolCafe.Machines.Mixer
{
    public class MixerIngredientFactory : Factory<IngredientId, MixerIngredientController, MixerIngredient>
    {
    }
}
