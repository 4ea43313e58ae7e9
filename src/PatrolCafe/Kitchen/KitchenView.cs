/*
 * Exposes the inspector-assigned provider array as the view's KitchenPlaceProviders, which the
 * kitchen controller passes to the model.
 */
namespace PatrolCafe.Kitchen {
 	using System.Collections.Generic;
 	using UnityEngine;

	public class KitchenView : BaseKitchenView {
		[SerializeField]
    private KitchenPlaceProvider[] _kitchenPlaceProviders;

		public override IEnumerable<KitchenPlaceProvider> KitchenPlaceProviders => this._kitchenPlaceProviders;
	}
}
