/*
 * Abstract environment view that exposes the kitchen's place providers to subclasses and
 * consumers.
 */
using System.Collections.Generic;
using PatrolCafe.Environment;

namespace PatrolCafe.Kitchen
{
	public abstract class BaseKitchenView : BaseEnvironmentView
	{
		public abstract IEnumerable<KitchenPlaceProvider> KitchenPlaceProviders { get; }
	}
}
