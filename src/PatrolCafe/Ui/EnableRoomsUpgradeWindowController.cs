/*
 * Drives the room upgrade picker window. At construction it sets which room buttons are
 * interactable from the model's upgrade list, then fills in each room's preview, name and level
 * marks. On each update it checks the view for a chosen room. When one is picked, it closes itself
 * and asks the model to open the unlock/upgrade window for that room.
 */
using PatrolCafe.Cafe.Rooms;
using System;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class EnableRoomsUpgradeWindowController : BaseWindowController<EnableRoomsUpgradeWindowModel, EnableRoomsUpgradeWindowView>
    {
        public EnableRoomsUpgradeWindowController(EnableRoomsUpgradeWindowModel model, EnableRoomsUpgradeWindowView view) : base(model, view)
        {
            View.Initialize(Model.UpgradesList);
            InitilizeView();
        }

        protected override void Updated()
        {
            base.Updated();
            // Close runs before the next window opens. View.Room holds the room of the last button
            // found clicked in this pass.
            if (View.IsUpgradeSelected)
            {
                Model.Close();            
                Model.OpenUpgradeWindow(View.Room);
            }
        }

        public Vector3 GetUpgradeButtonPosition(RoomTypes type)
        {
            return View.GetSpecificUpgradeButtonPosition(type);
        }

        private void InitilizeView()
        {
            // Every room is filled in (None names no room), including ones with no button. Those are
            // looked up and skipped or logged.
            foreach (RoomTypes room in Enum.GetValues(typeof(RoomTypes)).Cast<RoomTypes>().Where(r => r != RoomTypes.None))
            {
                View.InitializePreview(room, Model.GetRoomPreview(room));
                View.InitializeName(room, Model.GetRoomName(room));
                View.InitializeUpgradeLevel(room, Model.GetRoomUpgradeLevel(room));
            }
        }
    }
}
