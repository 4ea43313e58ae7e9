/*
 * Builds the dependency graph for a test scene that exercises kitchen machines. It binds input,
 * camera factories, the select-ingredient window, the kitchen and cafe window bindings, and a
 * scene model that Zenject also ticks. Orders come from a factory that turns a recipe list and a
 * float into an OrderListRecipes, and a provider exposes them. Magic, quest progress and magic UI
 * info are bound to mock classes. The ingredient chosen in the inspector is bound as an instance.
 */
using PatrolCafe.Camera;
using PatrolCafe.Config;
using PatrolCafe.Environment;
using PatrolCafe.Input;
using PatrolCafe.Magic;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.TestMachines;
using PatrolCafe.Ui;
using PatrolCafe.Wardrobe;
using UnityEngine;
using Zenject;

#pragma warning disable 649

namespace PatrolCafe.Installers
{
	public class InstallerSceneTestMachines : MonoInstaller<InstallerSceneTestMachines>
	{
		/// <summary>
		/// Set in the inspector. InstallBindings reads it once, so assigning the property after
		/// installation does not change what was injected.
		/// </summary>
		[SerializeField] private IngredientId _ingredientId;

		public IngredientId IngredientId
		{
			get => _ingredientId;
			set => _ingredientId = value;
		}

		public override void InstallBindings()
		{
			Container.Bind<InputModel>().AsSingle();
			Container.Bind<InputController>().AsSingle();
			Container.Bind<InputView>().AsSingle();

			Container.Bind<FreezeDelay>().AsSingle();

			Container.Bind<EnvironmentContainer>().AsSingle();
			Container.Bind<CamerasContainer>().AsSingle();

			Container.BindFactory<CameraModel, CameraModelFactory>();
			// Calls for ICameraController get a CameraController built from a model and a view.
			Container.BindFactory<CameraModel, ICameraView, ICameraController, CameraControllerFactory>().To<CameraController>();
			Container.BindFactory<ICameraController, IMovableCamera, MovableCameraFactory>().To<MovableCameraStraight>();

			Container.BindWindow<SelectIngredientWindowController, SelectIngredientWindowModel>();

			// Nested installers add their bindings to this same container, so anything they need
			// must be bound here or by them.
			Installer<InstallerKitchen>.Install(Container);
			Installer<InstallerWindowsSceneCafe>.Install(Container);

			// One singleton serves all three contracts, so the object Zenject ticks and late-ticks
			// is the same one injected as ISceneModel.
			Container.Bind(typeof(ISceneModel), typeof(ITickable), typeof(ILateTickable)).To<SceneModelTestMachines>().AsSingle();

			Container.BindFactory<System.Collections.Generic.List<IKitchenRecipe>, float, IOrder, TestMachinesOrderFactory>().To<OrderListRecipes>();

			Container.Bind<TestMachinesOrderProvider>().AsSingle();

			Container.Bind<IngredientId>().FromInstance(IngredientId);

			Container.Bind<IMagicsModel>().To<MagicsModelMock>().AsSingle();

			Container.Bind<IQuestsProgress>().To<QuestsProgressMock>().AsSingle();

			Container.Bind<IMagicUiInfoProvider>().To<MagicUiInfoProviderMock>().AsSingle();

			Container.Bind<EscapeKeyHandler>().AsSingle();

			Container.Bind<WardrobeBonusContainer>().AsSingle();
			Container.BindFactory<ClothesBonusTypes, float, WardrobeBonus, WardrobeBonusFactory>();
		}
	}
}
