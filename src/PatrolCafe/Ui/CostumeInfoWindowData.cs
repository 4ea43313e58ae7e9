/*
 * Carries the wardrobe unlock info for the costume info window in the public field Info.
 */
namespace PatrolCafe.Ui
{
	public class CostumeInfoWindowData : BaseWindowData
	{
        public CostumeInfoWindowData(WardrobeWindowUnlockInfo info)
        {
            Info = info;
        }

        public WardrobeWindowUnlockInfo Info;
    }
}
