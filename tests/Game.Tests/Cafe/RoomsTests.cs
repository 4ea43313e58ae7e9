using Host;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.TestGame;

namespace Game.Tests.Cafe
{
    // A room made ready to unlock shows its bubble, which opens the unlock window; the money requirement is checked,
    // unlocking opens the room, an upgrade from the HUD's upgrade list raises the hall, and both are kept in the save.
    public class RoomsTests
    {
        [Fact]
        public void TheUnlockBubbleOpensTheRoomAndAnUpgradeRaisesTheHallBothSaved()
        {
            BootPastTheStory();
            var rooms = Scene.Resolve<IRoomsProgress>();
            var terrace = GameObject.Find("Terrace").transform;
            var bubble = terrace.GetComponentInChildren<GuestBubblePresenterSprite>(true);
            Assert.False(bubble.gameObject.activeSelf);
            Assert.True(terrace.Find("Closed").gameObject.activeSelf);

            // A quest makes the terrace ready: its bubble opens the window, where 100 coins are missing.
            rooms.SetReadyToUnlock(RoomTypes.Terrace, true);
            Assert.True(GameHost.RunUntil(() => bubble.gameObject.activeSelf, 3));
            bubble.Click();
            Assert.True(GameHost.RunUntil(() => Find<UnlockUpgradeRoomWindowView>() != null, 5));
            var window = Find<UnlockUpgradeRoomWindowView>();
            Assert.Equal("Terrace", window.transform.Find("RoomName").GetComponent<Text>().text);
            Assert.False(window.transform.Find("Unlock").GetComponent<Button>().interactable);
            Assert.Equal("100", window.transform.Find("Money/NotEnough").GetComponent<Text>().text);
            Tap(window, "Close");
            Assert.True(GameHost.RunUntil(() => Find<UnlockUpgradeRoomWindowView>() == null, 5));

            // With the money the same bubble unlocks it: the new-room window, the room's first level shown, 100 paid.
            var money = Scene.Resolve<IMoney>();
            money.Add(150 - money.Count);
            bubble.Click();
            Assert.True(GameHost.RunUntil(() => Find<UnlockUpgradeRoomWindowView>() != null, 5));
            window = Find<UnlockUpgradeRoomWindowView>();
            Assert.True(window.transform.Find("Unlock").GetComponent<Button>().interactable);
            Tap(window, "Unlock");
            GameHost.RunFrames(2);
            Assert.NotNull(Find<NewRoomWindowView>());
            Assert.Equal(1, rooms.GetUpgradeLevelOfRoom(RoomTypes.Terrace));
            Assert.False(terrace.Find("Closed").gameObject.activeSelf);
            Assert.True(terrace.Find("Level1").gameObject.activeSelf);
            Assert.False(bubble.gameObject.activeSelf);
            Assert.Equal(50, money.Count);
            Tap(Find<NewRoomWindowView>(), "Close");

            // A quest allows the hall's upgrade: the HUD's upgrade list opens its window, and upgrading shows level 2.
            rooms.AddNewAvailableUpgrade(RoomTypes.Hall);
            GameHost.RunFrames(1);
            Tap(Find<CafeHudWindowView>(), "RoomUpgrade");
            Assert.True(GameHost.RunUntil(() => Find<EnableRoomsUpgradeWindowView>() != null, 5));
            Tap(Find<EnableRoomsUpgradeWindowView>(), "Hall");
            Assert.True(GameHost.RunUntil(() => Find<UnlockUpgradeRoomWindowView>() != null, 5));
            Tap(Find<UnlockUpgradeRoomWindowView>(), "Unlock");
            GameHost.RunFrames(2);
            Assert.Equal(2, rooms.GetUpgradeLevelOfRoom(RoomTypes.Hall));
            Assert.True(GameObject.Find("Hall").transform.Find("Level2").gameObject.activeSelf);
            Assert.Equal(0, money.Count);
            AssertNoExceptions();

            // The next start reads both from the save.
            GameHost.Boot("Cafe");
            GameHost.RunFrames(1);
            Assert.Equal(1, Scene.Resolve<IRoomsProgress>().GetUpgradeLevelOfRoom(RoomTypes.Terrace));
            Assert.Equal(2, Scene.Resolve<IRoomsProgress>().GetUpgradeLevelOfRoom(RoomTypes.Hall));
            Assert.True(GameObject.Find("Terrace").transform.Find("Level1").gameObject.activeSelf);
            Assert.True(GameObject.Find("Hall").transform.Find("Level2").gameObject.activeSelf);
        }
    }
}
