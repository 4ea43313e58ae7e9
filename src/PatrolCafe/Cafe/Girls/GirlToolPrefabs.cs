/*
 * Stores one serialized prefab per girl tool and maps each GirlTools value to its field, for
 * reading in GetTool and writing in SetTool.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
	[Serializable]
	public class GirlToolPrefabs
	{
		[SerializeField]
		private GameObject _trayPrefab;
		
		[SerializeField]
		private GameObject _brushPrefab;
		
		[SerializeField]
		private GameObject _notepadPrefab;
		
		[SerializeField]
		private GameObject _crayonPrefab;

		public GameObject GetTool(GirlTools tool, Girls girl)
		{
			switch (tool)
			{
				case GirlTools.Tray:
				{
					return _trayPrefab;
				}
				case GirlTools.Brush:
				{
					return _brushPrefab;
				}
				case GirlTools.Crayon:
				{
					return _crayonPrefab;
				}
				case GirlTools.Notepad:
				{
					return _notepadPrefab;
				}
				// Any other value returns null, so callers must handle a missing prefab.
				default:
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Values outside the four tools fall through the switch and change nothing.
		/// </summary>
		public void SetTool(GirlTools tool, Girls girl, GameObject prefab)
		{
			switch (tool)
			{
				case GirlTools.Tray:
				{
					_trayPrefab = prefab;
					break;
				}
				case GirlTools.Brush:
				{
					_brushPrefab = prefab;
					break;
				}
				case GirlTools.Crayon:
				{
					_crayonPrefab = prefab;
					break;
				}
				case GirlTools.Notepad:
				{
					_notepadPrefab = prefab;
					break;
				}
			}
		}
	}
}
