/*
 * Serializable inspector entry that links a girl place type to a scene transform and reports its
 * position and rotation.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
	[Serializable]
	public class KitchenGirlPlaceProvider
	{
		[SerializeField] private KitchenGirlPlaceTypes _placeType;
		[SerializeField] private Transform _place;

		/// <summary>
		/// Each read builds a new place that holds the transform's current position, so later moves
		/// of the transform do not reach places already returned.
		/// </summary>
		public KitchenGirlPlace KitchenGirlPlace => new KitchenGirlPlace(_placeType, _place.position);
		public KitchenGirlPlaceTypes PlaceType => _placeType;
		public Vector3 Position => _place.position;
		public Quaternion Rotation => _place.rotation;
	}
}
