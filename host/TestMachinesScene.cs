// The TestMachines scene as the host builds it (the machines' test scene, opened from the editor): the kitchen cameras
// and the kitchen with its machines (host/KitchenSetup.cs), then the SceneContext with InstallerSceneTestMachines and
// the InstallerConfigs asset, and the SceneStarter that starts SceneModelTestMachines.
using System.Linq;
using System.Reflection;
using Host;
using PatrolCafe;
using PatrolCafe.Camera;
using PatrolCafe.Installers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public static class TestMachinesScene
{
    public const string Name = "TestMachines";

    public static void Build(Scene scene)
    {
        GameHost.StartAsFirstScene(scene);

        // The kitchen cameras the kitchen model and SceneModelTestMachines ask for.
        foreach (var type in new[] { CameraTypes.Kitchen, CameraTypes.KitchenFocusedOnMachine })
        {
            var view = new GameObject(type + "Camera").AddComponent<CameraView>();
            var cam = view.gameObject.AddComponent<UnityEngine.Camera>();
            if (type == CameraTypes.Kitchen) view.gameObject.tag = "MainCamera";
            KitchenSetup.PlaceCamera(cam.transform, cam, type);
            Set(view, "_camera", cam);
            Set(view, "_cameraTypeType", type);
            view.gameObject.AddComponent<ZenjectBinding>().Components = new Component[] { view };
        }

        KitchenSetup.Build();

        // The context: the scene installer, the configs asset, and the starter it injects.
        var context = new GameObject("SceneContext");
        var sceneContext = context.AddComponent<SceneContext>();
        sceneContext.Installers.Add(context.AddComponent<InstallerSceneTestMachines>());
        sceneContext.ScriptableObjectInstallers.Add(Resources.Load<InstallerConfigs>("InstallerConfigs"));
        context.AddComponent<SceneStarter>();
        sceneContext.Run();
    }

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
}
