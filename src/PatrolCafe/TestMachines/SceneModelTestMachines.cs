/*
 * Drives a machine test scene: the player picks an ingredient in a window, a one-ingredient order
 * goes to the kitchen, and once that order is given to a guest the kitchen is switched off and the
 * window reopens. Tick and LateTick update input, cameras, machines, kitchen and its order before
 * the window containers, with the selection and kitchen checks placed between them in Tick.
 */
using PatrolCafe.Camera;
using PatrolCafe.Config;
using PatrolCafe.Input;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Orders;
using PatrolCafe.Scenes;
using PatrolCafe.Ui;
using DRARITEC.MVC;
using Zenject;

namespace PatrolCafe.TestMachines
{
	public class SceneModelTestMachines : ISceneModel, ITickable, ILateTickable
	{
		private readonly InputModel _inputModel;
		private readonly IKitchenModel _kitchen;
		private readonly MachinesContainer _machinesContainer;
		private readonly TestMachinesOrderProvider _orderProvider;
		private readonly WindowsSpawner _windowSpawner;
		private readonly CamerasContainer _camerasContainer;
		private readonly WindowsContainer _oldWindowsContainer;
		private readonly WindowsContainer _windowsContainer;

		/// <summary>
		/// Null while no selection window is open; set again each time the window is recreated.
		/// </summary>
		private SelectIngredientWindowModel _selectIngredientWindow;
		

		public SceneModelTestMachines(InputModel inputModel, IKitchenModel kitchen, MachinesContainer machinesContainer, TestMachinesOrderProvider orderProvider, WindowsSpawner windowSpawner, CamerasContainer camerasContainer, WindowsContainer oldWindowsContainer, WindowsContainer windowsContainer)
		{
			_inputModel = inputModel;
			_kitchen = kitchen;
			_machinesContainer = machinesContainer;
			_orderProvider = orderProvider;
			_windowSpawner = windowSpawner;
			_camerasContainer = camerasContainer;
			_oldWindowsContainer = oldWindowsContainer;
			_windowsContainer = windowsContainer;
		}

		public void Start()
		{
			_camerasContainer.SetActiveCameraOfType(CameraTypes.Kitchen);

			// The kitchen stays inactive until an ingredient is chosen.
			_kitchen.SetActive(false);
			CreateSelectIngredientWindow();
		}
		
		public void Tick()
		{
			_inputModel.Update();
			_camerasContainer.Update();
			_machinesContainer.Update();
			_kitchen.Update();
			if (_kitchen.Order != null)
				_kitchen.Order.Update();
			
			CheckSelectIngredientWindow();
			CheckKitchen();
			
			_oldWindowsContainer.Update();
			_windowsContainer.Update();
		}
		
		public void LateTick()
		{
			_inputModel.LateUpdate();
			_camerasContainer.LateUpdate();
			_machinesContainer.LateUpdate();
			_kitchen.LateUpdate();
			
			if (_kitchen.Order != null)
				_kitchen.Order.LateUpdate();
			
			_oldWindowsContainer.LateUpdate();
			_windowsContainer.LateUpdate();
		}

		private void CheckSelectIngredientWindow()
		{
			// SelectedIngredientId is written by the window's controller in late update, so a
			// click is acted on in the following Tick.
			if (_selectIngredientWindow == null || _selectIngredientWindow.SelectedIngredientId == IngredientId.None)
				return;
			
			SetOrderForKitchen(_selectIngredientWindow.SelectedIngredientId);
			_selectIngredientWindow.Close();
			// Dropping the reference keeps the same selection from creating a second order.
			_selectIngredientWindow = null;
		}

		private void CheckKitchen()
		{
			// Order is only dereferenced when the kitchen is active, and this class activates it
			// only after assigning an order.
			if (!_kitchen.IsActive || _kitchen.Order.State != OrderProgressState.GivenToGuest)
				return;
			
			_kitchen.SetActive(false);
			CreateSelectIngredientWindow();
		}

		private void SetOrderForKitchen(IngredientId ingredientId)
		{
			var order = _orderProvider.GetOrder(ingredientId);
			
			_kitchen.Order = order;
			_kitchen.SetActive(true);
		}
		
		private void CreateSelectIngredientWindow()
		{
			_selectIngredientWindow = _windowSpawner.Create<SelectIngredientWindowController>().Model;
		}
	}
}
