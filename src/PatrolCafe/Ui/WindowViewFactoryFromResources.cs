/*
 * Creates window views by loading a prefab from Resources and instantiating it under the parent
 * that the root provider supplies for the requested root.
 */
using Zenject;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class WindowViewFactoryFromResources : IFactory<WindowRoots, WindowPrefabNames, IWindowView>
    {
        private readonly IWindowViewRootProvider _rootProvider;

        public WindowViewFactoryFromResources(IWindowViewRootProvider rootProvider)
        {
            _rootProvider = rootProvider;
        }

        public IWindowView Create(WindowRoots windowRoot, WindowPrefabNames prefabName)
        {
            // The enum member's name is used as the Resources path, so each WindowPrefabNames
            // value needs a prefab with exactly that name.
            var prefab = Resources.Load<BaseWindowView>(prefabName.ToString());
            var windowView = Object.Instantiate(prefab, _rootProvider.GetRoot(windowRoot));
            return windowView;
        }
    }
}
