using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Ui
{
    /// <summary>
    /// Requirements still missing for the chosen dress; a met requirement is stored as 0, None
    /// or false.
    /// </summary>
    public class WardrobeWindowUnlockInfo
    {
        public WardrobeWindowUnlockInfo()
        {
        }

        public ClothesTypes ClothesType { get; private set; }

        public int GirlLevel { get; private set; }

        public RoomTypes Room { get; private set; }

        public string RoomLocalized { get; private set; }

        public bool IsFullVersionRequired { get; private set; }

        public bool IsPurchased { get; private set; }

        public void Update(ClothesTypes clothesType, int girlLevel, RoomTypes room, string roomLoc,
            bool isFullVersionRequired, ClothStatus clothStatus)
        {
            ClothesType = clothesType;
            GirlLevel = girlLevel;
            Room = room;
            RoomLocalized = roomLoc;
            IsFullVersionRequired = isFullVersionRequired;
            IsPurchased = clothStatus == ClothStatus.Purchased;
        }


        /// <summary>
        /// True only when nothing is missing: level 0, room None and no full-version need.
        /// </summary>
        public bool IsUnlocked()
        {
            return GirlLevel == 0 
                   && Room == RoomTypes.None 
                   && !IsFullVersionRequired;
        }
    }
}
