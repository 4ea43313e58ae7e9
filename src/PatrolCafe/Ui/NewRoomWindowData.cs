/*
 * Carries the room type whose new-room window is opening, fixed at construction.
 */
using System;
using PatrolCafe.Cafe.Rooms;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class NewRoomWindowData : BaseWindowData
	{
		public NewRoomWindowData(RoomTypes roomType)
		{
			Type = roomType;
		}
		
		public RoomTypes Type { get; private set; }
	}
}
