/*
 * Reports which debug root the current game context calls for, checking in priority order. The
 * kitchen environment means cooking; otherwise an opened take-order window means order recipes;
 * otherwise none.
 */
using PatrolCafe.Environment;

namespace PatrolCafe.Ui.DebugWindow
{
	public class DebugRootTypeProvider
	{
		private readonly EnvironmentContainer _environmentContainer;
		private readonly WindowsContainer _windowsContainer;

		public DebugRootTypeProvider(EnvironmentContainer environmentContainer, WindowsContainer windowsContainer)
		{
			_environmentContainer = environmentContainer;
			_windowsContainer = windowsContainer;
		}

		public RootTypes GetRootType()
		{
			if (_environmentContainer.ActiveEnvironmentType == Environments.Kitchen)
				return RootTypes.Cooking;
			
			var takeOrderWindow = _windowsContainer.GetWindow<TakeOrderWindowController>();
			// A missing window, or one in any state other than Opened, falls through to None.
			if (takeOrderWindow != null && takeOrderWindow.Model.State == WindowStates.Opened)
				return RootTypes.OrderRecipes;

			return RootTypes.None;
		}
	}
}
