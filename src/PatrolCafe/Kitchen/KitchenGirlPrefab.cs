/*
 * Serializable inspector entry that pairs a girl with her prefab.
 */
using System;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
	[Serializable]
	public class KitchenGirlPrefab
	{
		public Girls Girl;
		public GameObject Prefab;
	}
}
