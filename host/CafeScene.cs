// The Cafe scene as the host builds it: just the scene objects the game's code looks up or binds (blank placeholders
// with their components and a ZenjectBinding each), then the SceneContext with InstallerSceneCafe and the
// InstallerConfigs asset, and the SceneStarter.
using System;
using System.Linq;
using DRARITEC.ExtendedNotifications;
using Host;
using static Host.KitchenSetup;
using PatrolCafe;
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Camera;
using PatrolCafe.Config;
using PatrolCafe.Installers;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Machines.Bake;
using PatrolCafe.Machines.Dispenser;
using PatrolCafe.Machines.Drinks;
using PatrolCafe.Machines.Freezer;
using PatrolCafe.Machines.FruitCutter;
using PatrolCafe.Machines.Magic;
using PatrolCafe.Machines.Mixer;
using PatrolCafe.Notifications;
using PatrolCafe.Wardrobe;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;
using BindTypes = Zenject.ZenjectBinding.BindTypes;

public static class CafeScene
{
    public static void Build(Scene scene)
    {
        GameHost.StartAsFirstScene(scene);

        var bubble = Resources.Load<BaseBubblePresenter>("Prefabs/Bubble");

        // Cameras: one per CameraTypes member the code asks for.
        foreach (var type in new[] { CameraTypes.Cafe, CameraTypes.Kitchen, CameraTypes.KitchenFocusedOnMachine })
        {
            var view = Obj<CameraView>(type + "Camera", null);
            var cam = view.gameObject.AddComponent<UnityEngine.Camera>();
            // The cafe camera looks down on the hall from inside ConfigCamera's bounds.
            if (type == CameraTypes.Cafe) { view.gameObject.tag = "MainCamera"; cam.transform.SetPositionAndRotation(new Vector3(0f, 10f, -6f), Quaternion.Euler(45f, 0f, 0f)); }
            if (type != CameraTypes.Cafe) KitchenSetup.PlaceCamera(cam.transform, cam, type); // jobs 17-24: the kitchen cameras look at the kitchen
            Set(view, "_camera", cam);
            Set(view, "_cameraTypeType", type);
            Bind(view);
        }

        // Cafe: the environment root, rooms, tables, waypoints, girls' places, guests' parent, magic items.
        var cafe = Obj<CafeView>("Cafe", null);
        Bind(cafe, BindTypes.BaseType);
        var cafeRoot = cafe.transform;

        var hall = Obj<RoomView>("Hall", cafeRoot);
        Set(hall, "_roomType", RoomTypes.Hall);
        Set(hall, "_prefabBubblePresenter", bubble);
        Set(hall, "_objectsPerUpgradeLevel", Enumerable.Range(1, 2).Select(level => Obj<Transform>("Level" + level, hall.transform).gameObject).ToList());
        Bind(hall);

        // The terrace, a room a quest makes ready to unlock: closed until level 1, one object per upgrade level.
        var terrace = Obj<RoomView>("Terrace", cafeRoot, new Vector3(8f, 0f, 0f));
        Set(terrace, "_roomType", RoomTypes.Terrace);
        Set(terrace, "_prefabBubblePresenter", bubble);
        Set(terrace, "_closedRoomObject", Obj<Transform>("Closed", terrace.transform).gameObject);
        Set(terrace, "_objectsPerUpgradeLevel", Enumerable.Range(1, 2).Select(level => Obj<Transform>("Level" + level, terrace.transform).gameObject).ToList());
        Bind(terrace);

        for (int i = 0; i < 2; i++)
        {
            var table = Obj<TableView>("Table" + i, cafeRoot, new Vector3(2f * i, 0f, 3f));
            Set(table, "_roomType", RoomTypes.Hall);
            Set(table, "_prefabBubblePresenter", bubble);
            Bind(table);
        }
        var characterTable = Obj<TableCharacterView>("CharacterTable", cafeRoot, new Vector3(-2f, 0f, 3f));
        Set(characterTable, "_roomType", RoomTypes.Hall);
        Set(characterTable, "_prefabBubblePresenter", bubble);
        Set(characterTable, "_characters", Enum.GetValues(typeof(GuestCharacters)).Cast<GuestCharacters>().Where(c => c != GuestCharacters.None).ToArray());
        Bind(characterTable);

        foreach (var (id, z) in new[] { (WaypointIds.Default, 0f), (WaypointIds.Entrance, -6f), (WaypointIds.CatTalking, 1f), (WaypointIds.AlyonkaTalking, 1f) })
        {
            var wp = Obj<WayPointMonobehaviour>("WayPoint" + id, cafeRoot, new Vector3(0f, 0f, z));
            Set(wp, "_id", id);
            Bind(wp);
        }

        var navigation = Obj<GirlsNavigationView>("GirlsNavigation", cafeRoot);
        var idle = Obj<GirlsPoint>("IdlePoint", navigation.transform, new Vector3(0f, 0f, 1f));
        Set(idle, "_room", RoomTypes.Hall);
        // A second idle point to roam between, and the bar counter the tray errands start and end at.
        var idle2 = Obj<GirlsPoint>("IdlePoint2", navigation.transform, new Vector3(-3f, 0f, 1f));
        Set(idle2, "_room", RoomTypes.Hall);
        Set(navigation, "_idlePoints", new[] { idle, idle2 });
        Set(navigation, "_barCounter", Obj<Transform>("BarCounter", navigation.transform, new Vector3(3f, 0f, -1f)));
        Bind(navigation);

        var initPoints = Obj<InitPoints>("InitPoints", cafeRoot);
        Set(initPoints, "_points", Enum.GetValues(typeof(Girls)).Cast<Girls>().Where(g => g != Girls.None)
            .Select((g, i) => { var p = Obj<InitPoint>("InitPoint" + g, initPoints.transform, new Vector3(i - 1.5f, 0f, 0f)); Set(p, "_girl", g); return p; }).ToArray());
        Bind(initPoints, BindTypes.AllInterfacesAndSelf);

        // One magic item per item the data knows, side by side in the hall.
        foreach (var (item, i) in Resources.Load<ConfigMagicItems>("Configs/ConfigMagicItems").Settings.Select((setting, i) => (setting.Item, i)))
        {
            var magicItem = Obj<MagicItemView>("MagicItem" + item, cafeRoot, new Vector3(3f + i, 0f, 0f));
            Set(magicItem, "_type", item);
            Bind(magicItem);
        }

        Bind(Obj<ParentGuests>("Guests", cafeRoot, new Vector3(0f, 0f, -6f)));
        Bind(Obj<TableCleanFxPlace>("TableCleanFx", cafeRoot), BindTypes.AllInterfacesAndSelf);
        Bind(Obj<TableCleanRewardsPlace>("TableCleanRewards", cafeRoot), BindTypes.AllInterfacesAndSelf);
        // The dressroom's girls stand on a circle around its root, the first at its start point.
        var dressroom = Bind(Obj<DressroomView>("Dressroom", cafeRoot, new Vector3(0f, 0f, 20f)), BindTypes.AllInterfacesAndSelf);
        dressroom.StartPoint.localPosition = new Vector3(0f, 0f, -1.5f);

        // The kitchen (its places, the kitchen girls' view and every machine view with its parts), as host/KitchenSetup.cs builds it.
        KitchenSetup.Build();

        // Notifications: the manager and the listener NotificationSpawner takes.
        Bind(Obj<ExtendedNotificationsManger>("ExtendedNotificationsManger", null));
        Bind(Obj<NotificationListener>("NotificationListener", null));

        // The context: the scene installer, the configs asset, and the starter it injects.
        var context = new GameObject("SceneContext");
        var sceneContext = context.AddComponent<SceneContext>();
        sceneContext.Installers.Add(context.AddComponent<InstallerSceneCafe>());
        sceneContext.ScriptableObjectInstallers.Add(Resources.Load<InstallerConfigs>("InstallerConfigs"));
        context.AddComponent<SceneStarter>();
        sceneContext.Run();
    }
}
