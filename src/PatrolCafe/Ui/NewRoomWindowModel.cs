/*
 * Looks up the room settings for the window data's room type once, then serves the room's name key
 * and a preview sprite from them.
 */
using System;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class NewRoomWindowModel : BaseInitableWindowModel<NewRoomWindowData>
	{
		private readonly RoomSettings _roomSettings;
		
		public NewRoomWindowModel(NewRoomWindowData windowData, ConfigRooms configRooms) : base(windowData)
		{
			_roomSettings = configRooms.GetRoomSettings(windowData.Type);
		}
		
		public override bool CanBeClosedWithBack => true;
		public override bool IsClosingWithBackBlocked => false;

		/// <summary>
		/// The preview comes from the first upgrade requirement, so the settings need at least one
		/// entry or this read fails.
		/// </summary>
		public Sprite RoomPreview => _roomSettings.UpgradeRequirements[0].UnlockRoomSprite;

		public string RoomNameLocKey => _roomSettings.RoomNamelocalizationKey;
	}
}
