/*
 * Scene loading model with active and target names, a state, settable progress, a progress event
 * and an IsLoading flag.
 */
using DRARITEC.MVC;
using System;

namespace PatrolCafe.Scenes
{
    public interface IScenesModel : IModel
    {
        event Action<float> OnProgressChanged;

        SceneModelStates State { get; set; }

        string SceneNameActive { get; set; }
        string SceneNameTarget { get; set; }
        float LoadingProgress { get; set; }

        bool IsLoading { get; }
    }
}
