/*
 * Opens the black fader window under the Loader root and configures its model: back cannot close
 * it, closing through back is blocked, and a scene change does not close it.
 */
using Zenject;
namespace PatrolCafe.Ui
{
    public class FaderWindowSpawner
    {
        private readonly WindowsSpawner _windowsSpawner;

        public FaderWindowSpawner(WindowsSpawner windowsSpawner)
        {
            _windowsSpawner = windowsSpawner;
        }

        public IWindowModel CreateFader()
        {
            var model = _windowsSpawner.Create<FaderWindowController>(WindowPrefabNames.BlackFaderWindow,
                WindowRoots.Loader).Model;

            model.SetCanBeClosedWithBack(false);
            model.SetIsClosingWithBackBlocked(true);
            model.CanBeClosedWithSceneChanging = false;

            return model;
        }
    }
}
