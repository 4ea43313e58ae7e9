using System;
using System.Linq;
using DRARITEC.Audio;
using Host;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Camera;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Input;
using PatrolCafe.Machines.Mixer;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Ui;
using PatrolCafe.Wardrobe;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.TestGame;
namespace Game.Tests.Ui
{
    // The cafe HUD and its windows (the settings with the agreement and policy), the wardrobe, input and cameras.
    public class UiTests
    {
        private static Transform At(Component root, string path) => root.transform.Find(path);
        private static string Text(Component root, string path) => At(root, path).GetComponent<Text>().text;

        private static void Close(Component window, string button = "Close")
        {
            Tap(window, button);
            GameHost.RunFrames(1);
            Assert.True(window == null);
        }

        [Fact]
        public void TheHudShowsMoneyAndResourcesAndOpensItsWindowsAndTheSettingsSitBehindTheParentalGate()
        {
            BootPastTheStory();
            Scene.Resolve<RoomsProgress>().AddNewAvailableUpgrade(RoomTypes.Hall);
            Scene.Resolve<MagicItemsProgress>().AddItem(Items.SevenColorFlower);
            var clock = RelaunchWithHeldClock();
            var hud = Find<CafeHudWindowView>();
            var money = Scene.Resolve<Money>();
            Assert.Equal(money.Count.ToString(), Text(hud, "Money/Text"));
            Assert.Equal((Scene.Resolve<QuestsProgress>().DayCounter + 1).ToString(), Text(hud, "StoryDay"));
            var ingredients = Scene.Resolve<MagicIngredientsProgress>();
            money.Add(40);
            ingredients.AddIngredients(IngredientId.Mandrake, 3);
            GameHost.RunFrames(1);
            clock.Now += TimeSpan.FromSeconds(1);
            GameHost.RunFrames(1);
            Assert.Equal(money.Count.ToString(), Text(hud, "Money/Text"));
            Assert.Equal(ingredients.GetIngredientsCount(IngredientId.Mandrake).ToString(), Text(hud, "MagicMandrake/Text"));

            // The story book: the Main tab lists the main story (the tutorial's first) by day with its notes; the items found
            // are ticked.
            Tap(hud, "Story");
            var book = Find<StoryBookWindowView>();
            GameHost.RunFrames(1);
            var notes = At(book, "Notes").Cast<Transform>();
            var mainDays = new[] { StorylineIds.Tutorial, StorylineIds.Main }.Sum(s => Scene.Resolve<QuestsProgress>().GetCompletedQuests(s).Length);
            Assert.Equal(Enumerable.Range(1, mainDays).Select(d => d.ToString()), notes.Select(n => Text(n, "Day")));
            Assert.Equal("The cafe opened, and Alyonka joined it.", Text(notes.First(), "Text"));
            Assert.True(At(book, "Characters/Main/Check").gameObject.activeSelf);
            Assert.True(At(book, "Characters/Yaga").GetComponent<Button>().interactable);
            Assert.True(At(book, "Items/SevenColorFlower/Check").gameObject.activeSelf);
            Assert.False(At(book, "Items/MagicMirror/Check").gameObject.activeSelf);
            Close(book);

            // The rooms' upgrades: the hall's is ready, the others are not.
            Tap(hud, "RoomUpgrade");
            var upgrades = Find<EnableRoomsUpgradeWindowView>();
            Assert.True(At(upgrades, "Hall").GetComponent<Button>().interactable);
            Assert.False(At(upgrades, "Terrace").GetComponent<Button>().interactable);
            Assert.Equal("Terrace", Text(upgrades, "Terrace/Name"));
            Assert.DoesNotContain(Debug.Messages, m => m.message.StartsWith("You dont set upgrade button"));
            Close(upgrades);

            // The full version's offer, at the store's price.
            var listing = DRARITEC.Purchasing.GooglePlayIAPManager.Catalogue.Single(p => p.ProductId == PatrolCafe.Purchasing.Purchases.ProductIdFullVersion);
            Assert.Equal("Full version " + listing.Price, Text(hud, "Purchase/Price"));
            Tap(hud, "Purchase/Offer");
            Assert.NotNull(Window<OfferWindowController>());
            Close(Find<OfferWindowView>());

            // Settings: over repeated openings the gate names each of its four buttons; a wrong button closes the gate;
            // holding the named one over 2 s opens the settings.
            Assert.Equal(4, Enumerable.Range(0, 40).Select(_ => { var key = Gate(true).LocalizationKey; Back(); return key; }).Distinct().Count());
            Assert.Null(Window<ParentalWindowController>());
            Press(Gate(false));
            GameHost.RunFrames(2);
            Assert.Null(Window<ParentalWindowController>());
            Press(Gate(true));
            GameHost.RunFrames(1);
            clock.Now += TimeSpan.FromSeconds(2.1);
            Assert.True(GameHost.RunUntil(() => Window<SettingsWindowController>() != null, 5));
            Assert.Null(Window<ParentalWindowController>());

            // Music and sounds off, the support mail, the agreement and the policy.
            var settings = Find<SettingsWindowView>();
            Assert.False(At(settings, "RestorePurchases").gameObject.activeSelf);
            User(() => At(settings, "MusicOff").GetComponent<Toggle>().isOn = At(settings, "SoundsOff").GetComponent<Toggle>().isOn = true);
            Assert.True(Scene.Resolve<AudioManager>().IsMusicOff && Scene.Resolve<AudioManager>().AreSoundsOff);
            Tap(settings, "Support");
            Tap(settings, "Agreement");
            Tap(settings, "Policy");
            Assert.Equal(new[] { "mailto:support@example.com", EvvoRo.EvvoRoMain.UserAgreementUrl, EvvoRo.EvvoRoMain.PrivacyPolicyUrl }, Application.OpenedUrls);
            Close(settings);
            Assert.Null(Window<SettingsWindowController>());
            AssertNoExceptions();
        }

        [Fact]
        public void TheWardrobeBuysAndPutsOnClothesWithTheirBonusesAndFullVersionClothesStayLocked()
        {
            BootPastTheStory(QuestIds.None, Girls.Aloynka, Girls.Masha);
            var money = Scene.Resolve<Money>();
            money.Add(150);
            var start = money.Count;
            var girls = Scene.Resolve<IGirlsProgress>();
            var bonus = Scene.Resolve<WardrobeBonusContainer>().GetBonus(ClothesBonusTypes.OrderMoneyAwardAddition);

            // The wardrobe opens on Alyonka in her uniform, shown in the dressroom's picture; it needs nothing (no info).
            Tap(Find<CafeHudWindowView>(), "Wardrobe");
            GameHost.RunFrames(1);
            var window = Find<WardrobeWindowView>();
            Assert.Equal("Alyonka", Text(window, "GirlName"));
            Assert.NotNull(At(window, "Showcase").GetComponent<RawImage>().texture);
            Assert.True(At(window, "Buy/PutOn").gameObject.activeSelf);
            Assert.False(At(window, "Info").gameObject.activeSelf);

            // The folk dress costs 100 and adds a quarter of its 20% tips bonus per girl wearing it.
            Choose(window, "Dresses/RusEthnic");
            Assert.Equal("100", Text(window, "Buy/BuyPlace/Price"));
            Tap(window, "Buy");
            GameHost.RunFrames(1); // the buy button's click reaches the model a frame later
            Assert.Equal(start - 100, money.Count);
            Assert.Equal(ClothesTypes.RusEthnic, girls.GetGirlCloth(Girls.Aloynka));
            Assert.Equal(5f, bonus.Value);

            // The witch's costume needs the full version: locked, with the offer in place of the buy button.
            Choose(window, "Dresses/Witch");
            Assert.True(At(window, "Dresses/Witch/Padlock").gameObject.activeSelf);
            Assert.False(At(window, "Buy").gameObject.activeSelf);
            Tap(window, "Info");
            var info = Find<CostumeInfoWindowView>();
            Assert.Equal("Witch", Text(info, "Name"));
            Assert.Equal("Needs the full version", Text(info, "Requirements/FullVersion"));
            Close(info);
            Tap(window, "FullVersion");
            Close(Find<OfferWindowView>());
            // Candyland waits for the girl's level 5.
            Choose(window, "Dresses/Candyland");
            Tap(window, "Info");
            Assert.Equal("Needs level 5", Text(Find<CostumeInfoWindowView>(), "Requirements/GirlLevel"));
            Close(Find<CostumeInfoWindowView>());
            // The second waitress dress waits for the terrace.
            Choose(window, "Dresses/Waitress2");
            Assert.False(At(window, "Buy").GetComponent<Button>().interactable);
            Tap(window, "Info");
            Assert.Equal("Needs the Terrace", Text(Find<CostumeInfoWindowView>(), "Requirements/Room"));
            Close(Find<CostumeInfoWindowView>());

            // Masha puts on the bought dress for nothing; two girls wear it now.
            var dressroom = Find<DressroomView>();
            Tap(window, "RightPlace/Right");
            Assert.Equal("Masha", Text(window, "GirlName"));
            Assert.True(GameHost.RunUntil(() => Quaternion.Angle(dressroom.Root.rotation, Quaternion.Euler(0, 90, 0)) < 0.1f, 60));
            Choose(window, "Dresses/RusEthnic");
            Tap(window, "Buy");
            GameHost.RunFrames(1);
            Assert.Equal(start - 100, money.Count);
            Assert.Equal(10f, bonus.Value);

            // A short purse buys nothing: the first waitress dress (80) with 50 is not charged, owned, worn or reported;
            // the cloth sound plays once per change of the shown dress, never while nothing changes.
            var cloth = Sounds(Sound.ClothOnChar);
            GameHost.RunFrames(120);
            Assert.Equal(cloth, Sounds(Sound.ClothOnChar));
            money.Substract(money.Count - 50);
            Choose(window, "Dresses/Waitress1");
            Tap(window, "Buy");
            GameHost.RunFrames(120);
            Assert.Equal(50, money.Count);
            Assert.Equal(ClothesTypes.RusEthnic, girls.GetGirlCloth(Girls.Masha));
            Assert.False(Scene.Resolve<ClothesProgress>().IsClothesPurchased(ClothesTypes.Waitress1));
            Assert.DoesNotContain(AppMetrica.ReportedEvents, e => e.ToString().Contains("Cloth_waitress"));
            Assert.Equal(cloth + 1, Sounds(Sound.ClothOnChar));
            Close(window);
            GameHost.RunFrames(1);
            Assert.Null(dressroom.RenderTexture);
            AssertNoExceptions();
        }

        [Fact]
        public void TouchesTapClickablesDragDragablesPanAndZoomTheCameraAndTheBackKeyClosesWindowsThenAsksToLeave()
        {
            BootPastTheStory();
            var camera = Camera.main.transform;

            // A finger down and up on a clickable in the hall clicks it; a finger that starts on a dragable drags it.
            var clickable = Box<ClickableMonoBehaviour>(new Vector3(-2f, 0.5f, 4f));
            Swipe(Screen(clickable));
            Assert.True(clickable.IsClicked);
            var dragable = Box<MixerInputView>(new Vector3(2f, 0.5f, 4f));
            var at = Screen(dragable);
            Swipe(at, at + new Vector2(30f, 0f));
            Assert.Equal(at + new Vector2(30f, 0f), dragable.DragPosition.Value);

            // One finger pans the cafe camera against its move; two fingers spreading apart bring it down.
            var start = camera.position;
            Swipe(new Vector2(500f, 500f), new Vector2(600f, 450f));
            Near(start + new Vector3(-1f, 0f, 0.5f), camera.position);
            start = camera.position;
            Touches(Finger(0, new Vector2(500f, 500f), TouchPhase.Began), Finger(1, new Vector2(700f, 500f), TouchPhase.Began));
            Touches(Finger(0, new Vector2(400f, 500f), TouchPhase.Moved), Finger(1, new Vector2(800f, 500f), TouchPhase.Moved));
            Touches();
            Assert.Equal(start.y - 2f, camera.position.y, 3);

            // The back key closes the front window, then (with only the HUD left) asks to leave; the prompt waits
            // for an answer: Cancel stays, Ok quits.
            Tap(Find<CafeHudWindowView>(), "Story");
            Back();
            Assert.Null(Window<StoryBookWindowController>());
            Back();
            var prompt = Find<MessageWindowView>();
            Assert.Equal("Leave the cafe?", Text(prompt, "Message"));
            Back();
            Assert.True(prompt != null);
            Close(prompt, "Cancel");
            GameHost.RunFrames(1);
            Assert.False(EngineLoop.QuitRequested);
            Back();
            Close(Find<MessageWindowView>(), "Ok");
            GameHost.RunFrames(1);
            Assert.True(EngineLoop.QuitRequested);
            AssertNoExceptions();
        }

        [Fact]
        public void CamerasSwitchAndTheCafeCameraMovesWithinItsBoundsAndFocusesATarget()
        {
            Boot("Cafe", 2);
            var cameras = Scene.Resolve<CamerasContainer>();
            var all = UnityEngine.Object.FindObjectsOfType<Camera>(true);
            var cafe = all.Single(c => c.name == "CafeCamera");
            var kitchen = all.Single(c => c.name == "KitchenCamera");
            Assert.Same(cafe, Camera.main);
            Assert.False(kitchen.gameObject.activeSelf);
            cameras.SetActiveCameraOfType(CameraTypes.Kitchen);
            GameHost.RunFrames(1);
            Assert.True(kitchen.enabled && kitchen.gameObject.activeSelf);
            Assert.False(cafe.gameObject.activeSelf);
            cameras.SetActiveCameraOfType(CameraTypes.Cafe);
            GameHost.RunFrames(1);
            Assert.Equal(CameraTypes.Cafe, cameras.ActiveCameraController.Type);

            // Half way up (10 of 6..14) the pan stops half way between the bottom and the top ranges: x 6, z -9.
            var movable = cameras.MovableCamera;
            movable.MoveX(-10000f);
            movable.MoveZ(10000f);
            GameHost.RunFrames(1);
            Near(new Vector3(6f, 10f, -9f), cafe.transform.position);
            // At the top the height stops at 14; z follows the rise (45° pitch: +4, to -5) and the top's ranges apply,
            // z's shifted by the rise: x 4, z -4.
            movable.MoveY(10000f);
            GameHost.RunFrames(1);
            Near(new Vector3(4f, 14f, -4f), cafe.transform.position);

            // Focusing puts the target under the screen's centre.
            var target = new Vector3(2f, 0f, 12f);
            movable.LookAt(target);
            GameHost.RunFrames(1);
            var ray = cafe.ViewportPointToRay(new Vector3(0.5f, 0.5f));
            Near(target, ray.GetPoint(-ray.origin.y / ray.direction.y));
        }

        private static T Box<T>(Vector3 position) where T : Component
        {
            var go = new GameObject(typeof(T).Name, typeof(BoxCollider));
            go.transform.position = position;
            return go.AddComponent<T>();
        }

        internal static Vector2 Screen(Component c) => Camera.main.WorldToScreenPoint(c.transform.position);

        private static Touch Finger(int id, Vector2 position, TouchPhase phase) => new Touch { fingerId = id, position = position, phase = phase };

        // One finger goes down at the first point, moves through the others, lifts at the last; then a frame without touches.
        internal static void Swipe(params Vector2[] path)
        {
            for (int i = 0; i < path.Length; i++) Touches(Finger(0, path[i], i == 0 ? TouchPhase.Began : TouchPhase.Moved));
            Touches(Finger(0, path[path.Length - 1], TouchPhase.Ended));
            Touches();
        }

        // The touches of one frame.
        private static void Touches(params Touch[] touches)
        {
            Input.SetTouches(touches);
            GameHost.RunFrames(1);
        }

        // The back key: down in one frame, up (when the game acts) in the next.
        private static void Back()
        {
            Input.PressKey(KeyCode.Escape);
            GameHost.RunFrames(3);
        }

        private static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

        // The player picks a clothes icon; the window shows the choice from the next frame.
        private static void Choose(Component window, string icon)
        {
            User(() => At(window, icon).GetComponent<Toggle>().isOn = true);
            GameHost.RunFrames(1);
        }

        // Opens the parental gate from the HUD and answers its button: the one its text names, or another.
        private static ParentalWindowButton Gate(bool named)
        {
            Tap(Find<CafeHudWindowView>(), "Settings");
            var gate = Find<ParentalWindowView>();
            var text = At(gate, "Text").GetComponent<Text>().text;
            return gate.GetComponentsInChildren<ParentalWindowButton>()
                .First(b => (text == string.Format(UnityUi.Localization.Localization.Get(b.LocalizationKey), 2)) == named);
        }

        // A finger goes down on the button and stays there.
        private static void Press(Component button)
        {
            var data = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(button.gameObject, data, ExecuteEvents.pointerEnterHandler);
            ExecuteEvents.Execute(button.gameObject, data, ExecuteEvents.pointerDownHandler);
        }
    }
}
