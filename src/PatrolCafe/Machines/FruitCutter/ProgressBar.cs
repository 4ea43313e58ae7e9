/*
 * Animated progress bar in model, controller and view parts. The model stores the target Progress
 * and the VisibleProgress read back from the screen. Each update the controller sends Progress to
 * the view as its target and copies the slider's visible fraction back into the model. The view
 * fills the slider toward the target at _fillSpeed per second and never goes past it.
 */
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Machines.FruitCutter
{
	public class ProgressBarController : OldBaseController<ProgressBarModel, ProgressBarView>
	{
		public ProgressBarController(ProgressBarView view)
			: base(view)
		{
		}

		protected override void Updating()
		{
			base.Updating();

			View.SetProgress(Model.Progress);

			if (Model.VisibleProgress != View.VisibleProgress)
			{
				Model.VisibleProgress = View.VisibleProgress;
			}
		}
	}

	public class ProgressBarModel : OldBaseModel
	{
		public float Progress { get; set; }
		public float VisibleProgress { get; set; }

		public ProgressBarModel(IOldController controller) : base(controller)
		{
		}
	}

	[RequireComponent(typeof(Slider))]
	public class ProgressBarView : BaseViewMonoBehaviour
	{
		private Slider _slider;
		private float _targetProgress;

		[SerializeField]
		private float _fillSpeed = 1.0f;

		public void Awake()
		{
			_slider = GetComponent<Slider>();
		}

		public void SetProgress(float progress)
		{
			_targetProgress = progress;
		}

		public float VisibleProgress
		{
			get 
			{
				// Read as a fraction of maxValue.
				return _slider.value / _slider.maxValue;
			}
		}

		public override void DoUpdate()
		{
			base.DoUpdate();

			float visibleProgress = (_slider.value - _slider.minValue) / (_slider.maxValue - _slider.minValue);

			// For example, with _fillSpeed 1 and a 0.02 s frame the fill rises by 0.02, so empty
			// to full takes one second.
			visibleProgress += _fillSpeed * UnityEngine.Time.deltaTime;

			// Also handles a lowered target: the bar drops to it at once instead of animating
			// down.
			if (_targetProgress < visibleProgress)
			{
				visibleProgress = _targetProgress;
			}

			_slider.value = _slider.minValue + visibleProgress * (_slider.maxValue - _slider.minValue);
		}
	}
}
