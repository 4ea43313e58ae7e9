/*
 * Zenject factory type that creates a window view from a root and a prefab name.
 */
using Zenject;

namespace PatrolCafe.Ui
{
    public class WindowViewFactory : Factory<WindowRoots, WindowPrefabNames, IWindowView>
    {
    }
}
