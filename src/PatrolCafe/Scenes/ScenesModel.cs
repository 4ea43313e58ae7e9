/*
 * Tracks scene-loading state: a target name may only be set while Idle, arrival of the Empty scene
 * moves the state to Empty, and arrival of the target returns to Idle and clears it. Progress
 * reports are mapped onto two halves of one bar.
 */
using System;
using DRARITEC.MVC;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Scenes
{
	public class ScenesModel : OldBaseModel, IScenesModel, ITickable, ILateTickable
	{
		private string _sceneNameActive;
		private string _sceneNameTarget;
		private float _loadingProgress;
		
		
		public ScenesModel(IScenesController controller) : base(controller)
		{
			State = SceneModelStates.Idle;
		}
		
		public event Action<float> OnProgressChanged;
		
		public SceneModelStates State { get; set; }
		
		public float LoadingProgress
		{
			get { return _loadingProgress; }
			set
			{
				// The Empty load fills 0 to 0.5 and later states 0.5 to 1, e.g. raw 0.6 while
				// loading the target gives 0.3 + 0.5 = 0.8.
				_loadingProgress = value * 0.5f + (State > SceneModelStates.LoadingEmpty ? 0.5f : 0);
				NotifyProgress(OnProgressChanged, _loadingProgress);
			}
		}

		public bool IsLoading => State != SceneModelStates.Idle;

		public string SceneNameActive
		{
			get { return _sceneNameActive; }
			set
			{
				if (value == SceneNameTarget)
				{
					// State must be Idle before clearing the target, since the target setter
					// refuses changes in any other state.
					State = SceneModelStates.Idle;
					LoadingProgress = 1f;
					SceneNameTarget = null;
				}
				else if (value == "Empty")
				{
					State = SceneModelStates.Empty;
				}

				_sceneNameActive = value;
			}
		}

		public string SceneNameTarget
		{
			get { return _sceneNameTarget; }
			set
			{
				if (State != SceneModelStates.Idle)
				{
					Debug.LogErrorFormat("Can't load scene '{0}'. Scene '{1}' is already loading.", value, _sceneNameTarget);
					return;
				}

				_sceneNameTarget = value;
			}
		}

		public void Tick()
		{
			Update();
		}
		
		public void LateTick()
		{
			LateUpdate();
		}
		
		private void NotifyProgress(Action<float> action, float value)
		{
			if (action != null)
				action.Invoke(value);
		}
	}
}
