/*
 * Immutable pair of a girl place type and the world position tied to it.
 */
using UnityEngine;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlPlace
	{
		private readonly KitchenGirlPlaceTypes _place;
		private readonly Vector3 _position;

		public KitchenGirlPlace(KitchenGirlPlaceTypes place, Vector3 position)
		{
			_place = place;
			_position = position;
		}

		public KitchenGirlPlaceTypes Place => _place;
		public Vector3 Position => _position;
	}
}
