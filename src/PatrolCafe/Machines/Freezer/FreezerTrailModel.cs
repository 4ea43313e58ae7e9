/*
 * Accumulates a texture offset for the freezer trail while IsRolling is set; LateUpdate does
 * nothing.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
	public class FreezerTrailModel : IModel
	{
		private readonly ConfigFreezer _configFreezer;
		private const float SpeedDivider = 1.8f;

		public FreezerTrailModel( ConfigFreezer configFreezer )
		{
			_configFreezer = configFreezer;
		}
		private float _xOffset;
		public float XOffset
		{
			get
			{
				return _xOffset;
			}
		}
		public bool IsRolling { get; set; }

		public void LateUpdate()
		{
		}

		public void Update()
		{
			if( IsRolling )
			{
				// For example, a speed of 3.6 with deltaTime 0.02 adds 3.6 × 0.02 / 1.8 = 0.04 per
				// frame. The offset keeps growing and is never reset here.
				_xOffset += _configFreezer.TrailHorizontalSpeed * UnityEngine.Time.deltaTime / SpeedDivider;
			}
		}
	}
}
