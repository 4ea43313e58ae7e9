/*
 * Zenject factory type that creates a window controller of the given type from a window model and
 * view.
 */
using Zenject;

namespace PatrolCafe.Ui
{
    public class WindowControllerFactoryFromModelView<TWindowController> : Factory<IWindowModel, IWindowView, TWindowController>
        where TWindowController : IWindowController
    {
    }
}
