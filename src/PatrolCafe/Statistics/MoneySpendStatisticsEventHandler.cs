/*
 * Reports money spent on room unlocks, room upgrades and clothing purchases as statistics events.
 * All of them go under the "Gold_Spend" header with "Unlocks", "Upgrades" or "Costumes" as the
 * category. Each public method maps an enum value to a fixed event name through a switch and
 * passes it to SendEvent. In the unlock and purchase methods, values without a case send nothing.
 */
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Statistic;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Statistics
{
    public class MoneySpendStatisticsEventHandler
    {
        /// <summary>
        /// Header shared by every event from this class; the next three constants are the
        /// categories.
        /// </summary>
        private const string MoneySpendStatisticsHeader = "Gold_Spend";
        private const string UnlocksStatisticsEvenets = "Unlocks";
        private const string UpgradesStatisticsEvenets = "Upgrades";
        private const string CostumesStatisticsEvenets = "Costumes";
        /// <summary>
        /// Unlock event names; these string values are what gets reported, so renaming a constant
        /// changes nothing but changing its value changes the reported name.
        /// </summary>
        private const string UnlockedTerrace = "Terace";
        private const string UnlockedVeranda = "Veranda";
        private const string UnlockedLivingRoom = "Vip_room";
        private const string UnlockedBasements = "Cellar";
        /// <summary>
        /// Upgrade prefixes; the level number is appended to each, so Terrace at level 3 sends
        /// "Terrace_3".
        /// </summary>
        private const string UpgradeHall = "Mainroom_";
        private const string UpgradeTerrace = "Terrace_";
        private const string UpgradeVeranda = "Veranda_";
        private const string UpgradeBassement = "Cellar_";
        private const string UpgradeLivingRoom = "Vip_room_";
        /// <summary>
        /// Purchase event names, with one cloth event and one hat event for each outfit type.
        /// </summary>
        private const string BuyClothWaitress = "Cloth_waitress_buy";
        private const string BuyHatWaitress = "Hat_waitress_buy";
        private const string BuyClothWaitress2 = "Cloth_waitress2_buy";
        private const string BuyHatWaitress2 = "Hat_waitress2_buy";
        private const string BuyClothWaitress3 = "Cloth_waitress3_buy";
        private const string BuyHatWaitress3 = "Hat_waitress3_buy";
        private const string BuyClothEthnic = "Cloth_ethnic_buy";
        private const string BuyHatEthnic = "Hat_ethnic_buy";
        private const string BuyClothPullover = "Cloth_pullover_buy";
        private const string BuyHatPullover = "Hat_pullover_buy";

        private readonly AppStatistic _appStatistic;

        private MoneySpendStatisticsEventHandler(AppStatistic appStatistic)
        {
            _appStatistic = appStatistic;
        }

        /// <summary>
        /// Hall has no case here, so unlocking it sends no event.
        /// </summary>
        public void SendUnlockRoomEvent(RoomTypes roomType)
        {
            switch (roomType)
            {
                case RoomTypes.Basement:
                    SendEvent(UnlocksStatisticsEvenets, UnlockedBasements);
                    break;
                case RoomTypes.LivingRoom:
                    SendEvent(UnlocksStatisticsEvenets, UnlockedLivingRoom);
                    break;
                case RoomTypes.Terrace:
                    SendEvent(UnlocksStatisticsEvenets, UnlockedTerrace);
                    break;
                case RoomTypes.Veranda:
                    SendEvent(UnlocksStatisticsEvenets, UnlockedVeranda);
                    break;
            }
        }

        /// <summary>
        /// The event name is the room prefix followed by the level as decimal text, so Hall at
        /// level 2 becomes "Mainroom_2".
        /// </summary>
        public void SendUpgradeRoomEvent(RoomTypes roomType, int upgradeLevel)
        {
            string eventName = string.Empty;

            switch (roomType)
            {
                case RoomTypes.Basement:
                    eventName = UpgradeBassement + upgradeLevel;
                    break;
                case RoomTypes.LivingRoom:
                    eventName = UpgradeLivingRoom + upgradeLevel;
                    break;
                case RoomTypes.Terrace:
                    eventName = UpgradeTerrace + upgradeLevel;
                    break;
                case RoomTypes.Veranda:
                    eventName = UpgradeVeranda + upgradeLevel;
                    break;
                case RoomTypes.Hall:
                    eventName = UpgradeHall + upgradeLevel;
                    break;
            }

            // This call runs after the switch for every room type, including types that have no
            // case.
            SendEvent(UpgradesStatisticsEvenets, eventName);
        }

        /// <summary>
        /// Only the five listed outfit types produce an event; any other value is ignored.
        /// </summary>
        public void SendPurhaseClothEvent(ClothesTypes clothesTypes)
        {
            switch (clothesTypes)
            {
                case ClothesTypes.Waitress1:
                    SendEvent(CostumesStatisticsEvenets, BuyClothWaitress);
                    break;
                case ClothesTypes.Waitress2:
                    SendEvent(CostumesStatisticsEvenets, BuyClothWaitress2);
                    break;
                case ClothesTypes.Waitress3:
                    SendEvent(CostumesStatisticsEvenets, BuyClothWaitress3);
                    break;
                case ClothesTypes.RusEthnic:
                    SendEvent(CostumesStatisticsEvenets, BuyClothEthnic);
                    break;
                case ClothesTypes.Pullover:
                    SendEvent(CostumesStatisticsEvenets, BuyClothPullover);
                    break;
            }
        }

        /// <summary>
        /// Uses the same outfit mapping as the cloth method but with hat event names, so callers
        /// must choose the method that matches the item bought.
        /// </summary>
        public void SendPurhaseHatEvent(ClothesTypes clothesTypes)
        {
            switch (clothesTypes)
            {
                case ClothesTypes.Waitress1:
                    SendEvent(CostumesStatisticsEvenets, BuyHatWaitress);
                    break;
                case ClothesTypes.Waitress2:
                    SendEvent(CostumesStatisticsEvenets, BuyHatWaitress2);
                    break;
                case ClothesTypes.Waitress3:
                    SendEvent(CostumesStatisticsEvenets, BuyHatWaitress3);
                    break;
                case ClothesTypes.RusEthnic:
                    SendEvent(CostumesStatisticsEvenets, BuyHatEthnic);
                    break;
                case ClothesTypes.Pullover:
                    SendEvent(CostumesStatisticsEvenets, BuyHatPullover);
                    break;
            }
        }

        /// <summary>
        /// Forwards header, category and name to AppStatistic in that order.
        /// </summary>
        private void SendEvent(string eventType, string eventName)
        {
            _appStatistic.SendEvent(MoneySpendStatisticsHeader, eventType, eventName);
        }
    }
}
