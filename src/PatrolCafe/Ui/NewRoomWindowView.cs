/*
 * Shows a room preview sprite and the room name, localizing the key that is passed in before
 * writing it to the text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
public class NewRoomWindowView : BaseWindowView
{
	[SerializeField]
	private Text _roomName;
	
	[SerializeField]
	private Image _roomPreview;

	public void SetRoomName(string roomNameLocKey)
	{
		_roomName.text = Localization.Get(roomNameLocKey);
	}

	public void SetRoomPreviewSprite(Sprite preview)
	{
		_roomPreview.sprite = preview;
	}
}
}
