/*
 * Zenject factory that creates a girl model for a given machine type.
 */
using Zenject;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlModelFactory : Factory<MachineTypes, KitchenGirlModel>
	{
	}
}
