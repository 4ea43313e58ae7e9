/*
 * View that loads a scene by name and reports the loaded name, progress and loading flag.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Scenes
{
    public interface IScenesView : IView
    {
        string LoadedSceneName { get; }
        float LoadingProgress { get; }

        bool IsLoading { get; }

        void LoadScene(string sceneName);
    }
}
