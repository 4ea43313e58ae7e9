/*
 * Creates a window in three steps: it instantiates the view under a root, builds the controller
 * through a factory resolved from the Zenject container, and registers the controller in the
 * windows container, which then updates it and drops it once closed. Overloads that omit the
 * prefab name or the root fill them in from WindowNamesProvider and WindowRootTypeProvider, then
 * forward to the full overload. The data variants first turn the data into a window model with a
 * factory resolved for the data type, then pass both model and view to the controller factory.
 */
using Zenject;

namespace PatrolCafe.Ui
{
    public class WindowsSpawner
    {
        private readonly DiContainer _container;
        private readonly WindowsContainer _windowContainer;
        private readonly WindowViewFactory _windowViewFactory;

        public WindowsSpawner(DiContainer container,
            WindowsContainer windowContainer,
            WindowViewFactory windowViewFactory)
        {
            _container = container;
            _windowContainer = windowContainer;
            _windowViewFactory = windowViewFactory;
        }

        public TWindowController Create<TWindowController>()
            where TWindowController : IWindowController
        {
            // Throws KeyNotFoundException when the controller type has no standard prefab; pass
            // the prefab name explicitly for such types.
            var prefabName = WindowNamesProvider.GetStandardPrefabName<TWindowController>();
            var rootType = WindowRootTypeProvider.GetRootType<TWindowController>();

            return Create<TWindowController>(prefabName, rootType);
        }

        /// <summary>
        /// Overrides the root but keeps the standard prefab, for example to place a window that
        /// normally sits under Windows under Settings instead.
        /// </summary>
        public TWindowController Create<TWindowController>(WindowRoots windowRoot)
            where TWindowController : IWindowController
        {
            var prefabName = WindowNamesProvider.GetStandardPrefabName<TWindowController>();

            return Create<TWindowController>(prefabName, windowRoot);
        }

        /// <summary>
        /// Overrides the prefab but keeps the type's default root, so one controller type can drive
        /// more than one prefab.
        /// </summary>
        public TWindowController Create<TWindowController>(WindowPrefabNames windowPrefabName)
            where TWindowController : IWindowController
        {
            var rootType = WindowRootTypeProvider.GetRootType<TWindowController>();

            return Create<TWindowController>(windowPrefabName, rootType);
        }

        public TWindowController Create<TWindowController>(WindowPrefabNames windowPrefabName, WindowRoots windowRoot)
            where TWindowController : IWindowController
        {
            // The view is created before the controller because the controller factory takes it as
            // input.
            var view = _windowViewFactory.Create(windowRoot, windowPrefabName);

            // Resolve fails if no factory is bound for this controller type.
            var controllerFactory = _container.Resolve<WindowControllerFactoryFromView<TWindowController>>();
            var windowController = controllerFactory.Create(view);

            // Once registered, the windows container calls Update and LateUpdate on the controller
            // each frame until its model reports Closed.
            _windowContainer.AddWindow(windowController);

            return windowController;
        }

        public TWindowController CreateWithData<TWindowController, TData>(TData data)
            where TWindowController : IWindowController
            where TData : BaseWindowData
        {
            var prefabName = WindowNamesProvider.GetStandardPrefabName<TWindowController>();
            var rootType = WindowRootTypeProvider.GetRootType<TWindowController>();

            return CreateWithData<TWindowController, TData>(data ,prefabName, rootType);
        }

        public TWindowController CreateWithData<TWindowController, TData>(TData data, WindowRoots windowRoot)
            where TWindowController : IWindowController
            where TData : BaseWindowData
        {
            var prefabName = WindowNamesProvider.GetStandardPrefabName<TWindowController>();

            return CreateWithData<TWindowController, TData>(data, prefabName, windowRoot);
        }

        public TWindowController CreateWithData<TWindowController, TData>(TData data, WindowPrefabNames windowPrefabName)
            where TWindowController : IWindowController
            where TData : BaseWindowData
        {
            var rootType = WindowRootTypeProvider.GetRootType<TWindowController>();

            return CreateWithData<TWindowController, TData>(data, windowPrefabName, rootType);
        }

        public TWindowController CreateWithData<TWindowController, TData>(TData data, WindowPrefabNames windowPrefabName, WindowRoots windowRoot)
            where TWindowController : IWindowController
            where TData : BaseWindowData
        {
            // The model is built from the data first, so a missing binding for this data type
            // fails here before any view is instantiated.
            var modelFactory = _container.Resolve<WindowModelFactoryFromData<TData>>();
            var windowModel = modelFactory.Create(data);

            var view = _windowViewFactory.Create(windowRoot, windowPrefabName);

            var controllerFactory = _container.Resolve<WindowControllerFactoryFromModelView<TWindowController>>();
            var windowController = controllerFactory.Create(windowModel, view);

            _windowContainer.AddWindow(windowController);

            return windowController;
        }
    }
}
