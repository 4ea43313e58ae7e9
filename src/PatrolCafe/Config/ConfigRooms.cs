/*
 * Rooms settings asset that finds a room's RoomSettings by its RoomTypes value.
 */
using PatrolCafe.Cafe.Rooms;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace PatrolCafe.Config
{
    public class ConfigRooms : ScriptableObject
    {
        [SerializeField] private List<RoomSettings> _roomSettings;

        public List<RoomSettings> RoomSettings
        {
            // The list is created on first access when null, so lookups never run on a null list.
            get { return _roomSettings ?? (_roomSettings = new List<RoomSettings>()); }
        }

        public RoomSettings GetRoomSettings(RoomTypes room)
        {
            return RoomSettings.FirstOrDefault(p => p.Room == room);
        }

        public string GetLocalizationKey(RoomTypes room)
        {
            // GetRoomSettings gives null for a room with no entry, so every room queried here must
            // be configured.
            RoomSettings settings = GetRoomSettings(room);
            return settings.RoomNamelocalizationKey;
        }
    }
}
