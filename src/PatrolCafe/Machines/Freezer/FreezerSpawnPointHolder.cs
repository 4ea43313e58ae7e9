/*
 * Scene holder that exposes the world position where freezer ingredients start and the transform
 * that spawned ingredient views are parented to.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
	public class FreezerSpawnPointHolder : MonoBehaviour
	{
		[SerializeField]
		private Transform _spawnPoint;

		[SerializeField]
		private Transform _root;

		public Vector3 SpawnPoint
		{
			get
			{
				return _spawnPoint.position;
			}
		}

		public Transform Root
		{
			get
			{
				return _root;
			}
		}
	}
}
