/*
 * Holds the serialized room buttons of the picker window and turns their clicks into a single
 * selection. Each DoUpdate copies a clicked button's room into Room and raises IsUpgradeSelected
 * before letting that button clear its own click flag. DoLateUpdate lowers the flag again, so a
 * read between the two passes sees it. The Initialize methods find a button by its room and set
 * it, and skip rooms that have no button.
 */
using PatrolCafe.Cafe.Rooms;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class EnableRoomsUpgradeWindowView : BaseWindowView
    {
        [SerializeField]
        private List<UpgradeRoomButton> _buttons;

        public RoomTypes Room { get; private set; }
        public bool IsUpgradeSelected { get; private set; }

        public override void DoUpdate()
        {
            base.DoUpdate();
            foreach (var item in _buttons)
            {
                // The click is read before item.DoUpdate clears it. If several buttons report a
                // click in one pass, the last one in the list sets Room.
                if (item.IsClicked)
                {
                    Room = item.Room;
                    IsUpgradeSelected = true;
                }
                item.DoUpdate();
            }
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            foreach (var item in _buttons)
            {
                item.DoLateUpdate();
            }

            // Cleared after the buttons' late update, so a selection lasts one frame while Room
            // keeps its last value.
            IsUpgradeSelected = false;
        }

        public void Initialize(List<RoomTypes> roomTypes)
        {
            foreach (RoomTypes room in System.Enum.GetValues(typeof(RoomTypes)).Cast<RoomTypes>().Where(r => r != RoomTypes.None))
            {
                // Rooms missing from the upgrade list get non-interactable buttons (None names no room).
                InitializeRoomUpgradeButton(room, roomTypes.Contains(room));
            }
        }

        public void InitializeName(RoomTypes room, string name)
        {
            var data = GetRoomButtonView(room);
            if (data != null)
            {
                data.SetRoomName(name);
            }
        }

        public void InitializeUpgradeLevel(RoomTypes room, int upgradeLevel)
        {
            var data = GetRoomButtonView(room);
            if (data != null)
            {
                data.SetRoomUpgradeLevel(upgradeLevel);
            }
        }

        public void InitializePreview(RoomTypes room, Sprite preview)
        {
            var data = GetRoomButtonView(room);
            if (data != null)
            {
                data.SetRoomPreviewSprite(preview);
            }
        }

        public Vector3 GetSpecificUpgradeButtonPosition(RoomTypes type)
        {
            // Matches the first button whose room equals type and returns that button's world
            // position.
            return _buttons.FirstOrDefault(p => p.Room == type).UpgradeButtonPosition;
        }

        private void InitializeRoomUpgradeButton(RoomTypes roomType, bool state)
        {
            // A missing button only logs a plain message here, while GetRoomButtonView logs an
            // error.
            var button = _buttons.FirstOrDefault(p => p.Room == roomType);
            if (button == null)
            {
                Debug.LogFormat("You dont set upgrade button for room {0}", roomType);
                return;
            }

            button.ButtonInteractible = state;
        }

        /// <summary>
        /// Null, with an error logged, for a room with no button; the callers then skip it.
        /// </summary>
        private UpgradeRoomButton GetRoomButtonView(RoomTypes room)
        {
            var button = _buttons.FirstOrDefault(p => p.Room == room);
            if (button == null)
            {
                Debug.LogErrorFormat("Вьюшка не засетана для комнаты {0}", room);
            }
            return button;
        }
    }
}
