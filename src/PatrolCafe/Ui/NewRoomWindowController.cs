/*
 * Fills the new-room view once at construction with the room's preview sprite and name key;
 * nothing is updated afterwards.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Ui
{
	public class NewRoomWindowController : BaseWindowController<NewRoomWindowModel, NewRoomWindowView>
	{
		public NewRoomWindowController(NewRoomWindowModel model, NewRoomWindowView view) : base(model, view)
		{
			View.SetRoomPreviewSprite(Model.RoomPreview);
			View.SetRoomName(Model.RoomNameLocKey);
		}
	}
}
