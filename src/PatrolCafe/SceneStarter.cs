/*
 * Runs the injected scene model's Start from Unity's Start, relying on Zenject having called Init
 * first.
 */
using UnityEngine;
using Zenject;

namespace PatrolCafe
{
    public class SceneStarter : MonoBehaviour
    {
        private ISceneModel _sceneModel;
    
        private void Start()
        {
            _sceneModel.Start();
        }
    
        [Inject]
        private void Init(ISceneModel sceneModel)
        {
            _sceneModel = sceneModel;
        }
    }
}
