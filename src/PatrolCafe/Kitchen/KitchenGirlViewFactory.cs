/*
 * Zenject factory that produces a girl view for a machine type.
 */
using Zenject;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlViewFactory : Factory<MachineTypes, KitchenGirlView>
	{
	}
}
