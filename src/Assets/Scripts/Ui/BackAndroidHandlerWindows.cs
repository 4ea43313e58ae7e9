/*
 * Handles an Android back press for open windows. It orders the container's window controllers by
 * where their views sit in the provider's front-to-back list, then checks windows from the front.
 * A window that is already closing or blocks back consumes the press, one that can't be closed
 * with back is passed over, and the first closable one is closed. The result is true when a window
 * took the press and false when there are no windows or none took it.
 */
using System;
using System.Linq;
using PatrolCafe.Input;
using PatrolCafe.Ui;

namespace Assets.Scripts.Ui
{
    public class BackAndroidHandlerWindows: IBackAndroidHandler
    {
        private readonly WindowsContainer _windowsContainer;
        private readonly IWindowViewsProvider _windowViewsProvider;

        public BackAndroidHandlerWindows(WindowsContainer windowsContainer,
                                         IWindowViewsProvider windowViewsProvider)
        {
            _windowsContainer = windowsContainer;
            _windowViewsProvider = windowViewsProvider;
        }

        public BackAndroidHandlers Type => BackAndroidHandlers.Windows;
        
        public bool HandleBackAndroid()
        {
            var windowControllers = _windowsContainer.WindowControllers.ToArray();
            if (!windowControllers.Any())
            {
                return false;
            }

            var views = _windowViewsProvider.WindowsFromFrontToBack;
            // Array.IndexOf gives -1 for a view absent from the list, so such windows sort ahead
            // of every listed one and are checked first.
            windowControllers = windowControllers
                .OrderBy(wc => Array.IndexOf(views, wc.WindowView))
                .ToArray();

            foreach (var windowController in windowControllers)
            {
                var windowModel = windowController.WindowModel;

                if (windowModel.State >= WindowStates.StartingToClose)
                {
                    return true;
                }
                
                if (windowModel.IsClosingWithBackBlocked)
                {
                    return true;
                }
                
                if (!windowModel.CanBeClosedWithBack)
                {
                    continue;
                }

                windowModel.Close();
                return true;
            }

            return false;
        }
    }
}
