/*
 * Starts asynchronous scene loads and reports the loaded scene's name for one frame only, since
 * DoLateUpdate clears it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DRARITEC.MVC;

namespace PatrolCafe.Scenes
{
	public class ScenesView : IScenesView
	{
		private AsyncOperation _loadingOperation;
		
		
		public string LoadedSceneName { get; private set; }

		public bool IsLoading => _loadingOperation != null && !_loadingOperation.isDone;
		
		/// <summary>
		/// Read only while IsLoading is true, when the operation exists.
		/// </summary>
		public float LoadingProgress => _loadingOperation.progress;

		public void LoadScene(string sceneName)
		{
			_loadingOperation = SceneManager.LoadSceneAsync(sceneName);
			// The handler unsubscribes itself after the first loaded scene, so each LoadScene
			// subscribes once.
			SceneManager.sceneLoaded += OnSceneLoaded;
		}

		public void DoUpdate()
		{
		}
		
		public void DoLateUpdate()
		{
			LoadedSceneName = null;
		}
		
		private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
		{
			SceneManager.sceneLoaded -= OnSceneLoaded;
			
			_loadingOperation = null;
			LoadedSceneName = scene.name;
		}
	}
}
