/*
 * Lists the requirements still missing for the chosen dress, and hides itself entirely when the
 * dress is unlocked.
 */
using PatrolCafe.Cafe.Rooms;
using UnityEngine;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class WardrobeWindowUnlockView : MonoBehaviour
    {
        [SerializeField]
        private UiTextCodeLocalizer _girlLevel = null;
        [SerializeField]
        private UiTextCodeLocalizer _room = null;
        [SerializeField]
        private UiTextLocalizer _fullVersion = null;

        public void UpdateInfo(WardrobeWindowUnlockInfo info)
        {
            // When unlocked, everything below is skipped, and the child lines keep their state
            // from the last call.
            var isUnlocked = info.IsUnlocked();
            gameObject.SetActive(!isUnlocked);
            if (isUnlocked)
            {
                return;
            }

            var girlLevel = info.GirlLevel;
            // The level line shows only for a nonzero level, but its text is localized even when
            // hidden.
            _girlLevel.gameObject.SetActive(girlLevel > 0);
            _girlLevel.Localize(girlLevel.ToString());

            var roomType = info.Room;
            var roomLoc = info.RoomLocalized;
            // A None room means met, so its line is hidden.
            _room.gameObject.SetActive(roomType != RoomTypes.None);
            _room.Localize(roomLoc);

            var isFullVersionRequired = info.IsFullVersionRequired;
            // Only visibility changes here; this line gets no text at runtime.
            _fullVersion.gameObject.SetActive(isFullVersionRequired);
        }
    }
}
