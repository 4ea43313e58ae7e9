/*
 * Zenject factory that builds a girl controller from an existing model and view.
 */
using Zenject;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlControllerFactory : Factory<IKitchenGirlModel, IKitchenGirlView, KitchenGirlController>
	{
	}
}
