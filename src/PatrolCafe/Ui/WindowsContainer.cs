using PatrolCafe.Scenes;
using System.Collections.Generic;
using System.Linq;

namespace PatrolCafe.Ui
{
    /// <summary>
    /// Owns the live controllers and drives their per-frame updates. Closed windows are dropped
    /// after each Update.
    /// </summary>
    public class WindowsContainer
    {
        private readonly IScenesModel _scenesModel;

        private readonly List<IWindowController> _windows;

        public WindowsContainer(IScenesModel scenesModel)
        {
            _scenesModel = scenesModel;

            _windows = new List<IWindowController>();
        }

        public IEnumerable<IWindowController> WindowControllers => _windows;

        public void AddWindow(IWindowController window)
        {
            _windows.Add(window);
        }

        public void Update()
        {
            // Runs before the window updates, so windows closed for a scene change are removed in
            // this same Update pass.
            HandleEmptyScene();

            //take this as copy
            foreach (var window in _windows.ToArray())
            {
                window.Update();
            }

            // Pruned only after all updates, since a window may close itself during its own
            // Update.
            _windows.RemoveAll(w => w.WindowModel.State == WindowStates.Closed);
        }

        public void LateUpdate()
        {
            //take this as copy
            foreach (var window in _windows.ToArray())
            {
                window.LateUpdate();
            }
        }

        /// <summary>
        /// Exact runtime type match. The first one opened wins, and the result is null when none is
        /// open.
        /// </summary>
        public WindowT GetWindow<WindowT>()
            where WindowT : class, IWindowController
        {
            var type = typeof(WindowT);

            var window = _windows.FirstOrDefault(w => w.GetType() == type);

            return window as WindowT;
        }

        private void HandleEmptyScene()
        {
            // Only a load through the empty scene closes windows (the old scene still ticks this
            // while Empty loads). Only opened windows that allow it are closed, and opening or
            // closing ones are left alone.
            if (_scenesModel.State != SceneModelStates.Empty && _scenesModel.State != SceneModelStates.LoadingEmpty){
                return;
            }

            foreach (var windowController in _windows)
            {
                if (windowController.WindowModel.CanBeClosedWithSceneChanging)
                {
                    if (windowController.WindowModel.State == WindowStates.Opened)
                    {
                        windowController.WindowModel.Close();
                    }
                }
            }
        }
    }
}
