/*
 * Scene component that exposes the girls' root transform and the configured places, including the
 * Ready place where new girls appear.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Cafe;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlsView : BaseViewMonoBehaviour, IKitchenGirlsView, IRoot
	{
		[SerializeField] private Transform _root;
		[SerializeField] private KitchenGirlPlaceProvider[] _places;

		public Transform Root => _root;

		/// <summary>
		/// Throws InvalidOperationException if no entry has the Ready type.
		/// </summary>
		public KitchenGirlPlaceProvider InitPlace => _places.First(x => x.PlaceType == KitchenGirlPlaceTypes.Ready);

		/// <summary>
		/// Evaluated on each enumeration, and every pass builds new place objects.
		/// </summary>
		public IEnumerable<KitchenGirlPlace> Places => _places.Select(x => x.KitchenGirlPlace);
	}
}
