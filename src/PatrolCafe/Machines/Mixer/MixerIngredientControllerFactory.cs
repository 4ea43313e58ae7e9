/*
 * Zenject factory that builds a MixerIngredientController for a given MixerIngredientView.
 */
using Zenject;

namespace PatrolCafe.Machines.Mixer
{
    public class MixerIngredientControllerFactory : Factory<MixerIngredientView, MixerIngredientController>
    {
    }
}
