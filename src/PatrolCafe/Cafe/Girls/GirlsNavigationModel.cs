/*
 * Holds girl navigation targets and a NavMesh area mask built from the active rooms. Idle points
 * are filtered by room activity on every read, and the mask is recomputed in LateUpdate while its
 * change flag is cleared in Update.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using UnityEngine.AI;
using Rooms = PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Cafe.Girls
{
	public class GirlsNavigationModel : BaseModelWithProperties
	{
		private readonly int _defaultAreaMask = 1;
		private readonly IRoomsProgress _roomsProgress;
		private IEnumerable<IGirlsPoint> _idlePoints;
		
		public WayPoint BarCounterPoint { get; private set; }
		/// <summary>
		/// Init must run before this is enumerated, since Where rejects a null source.
		/// </summary>
		public IEnumerable<IGirlsPoint> IdlePoints => _idlePoints.Where(x => _roomsProgress.IsRoomActive(x.Room));
		public IEnumerable<WayPoint> IdleWayPoints => IdlePoints.Select(x => x.WayPoint);
		
		public ChangableProperty<int> CurrentAreaMask { get; private set; }
		
		public GirlsNavigationModel(IRoomsProgress roomsProgress)
		{
			_roomsProgress = roomsProgress;
			
			// The mask starts from the default and is filled from the rooms active at
			// construction.
			CurrentAreaMask = new ChangableProperty<int>(_defaultAreaMask);
			UpdateAreaMask();
		}
		
		public void Init(IEnumerable<IGirlsPoint> idlePoints, WayPoint barCounter)
		{
			_idlePoints = idlePoints;
			BarCounterPoint = barCounter;
		}

		public override void Update()
		{
			base.Update();
			
			CurrentAreaMask.Reset();
		}
		
		public override void LateUpdate()
		{
			base.LateUpdate();
			
			UpdateAreaMask();
		}

		private void UpdateAreaMask()
		{
			var rooms = _roomsProgress.ActiveRoomTypes;
			var mask = _defaultAreaMask;
			
			foreach (var id in rooms)
			{
				if (id == Rooms.RoomTypes.None)
					continue;

				var roomName = id.ToString();
				var areaId = NavMesh.GetAreaFromName(roomName);
				// Example: active rooms on areas 3 and 4 give 1 | 8 | 16 = 25, with bit 0 always
				// set by the default.
				var areaMask = 1 << areaId;

				mask |= areaMask;
			}

			if (CurrentAreaMask.Value != mask)
				CurrentAreaMask.Value = mask;
		}
	}
}
