/*
 * Zenject factory type that creates a window controller of the given type from a view alone.
 */
using Zenject;

namespace PatrolCafe.Ui
{
    public class WindowControllerFactoryFromView<TWindowController> : Factory<IWindowView, TWindowController>
        where TWindowController : IWindowController
    {
    }
}
