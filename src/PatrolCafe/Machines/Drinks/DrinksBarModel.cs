/*
 * Tracks the drinks bar fill, capped at MaxValue taken from the view's slider. Each finished pour
 * adds the configured step for the zone it landed in, and IsCompleted needs both a full bar and
 * the view's fill animation to have ended.
 */
using System.Linq;
using DRARITEC.Audio;
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Drinks
{
	public class DrinksBarModel : OldBaseModel
	{
		private const Sound WaterFillSound = Sound.WaterFill;

		private readonly ConfigDrinks _configDrinks;

		public DrinksBarModel(ConfigDrinks configDrinks, IOldController controller) : base(controller)
		{
			_configDrinks = configDrinks;
		}

		public float Progress { get; private set; }
		public float MaxValue { get; private set; }

		public Color JetColor { get; private set; }

		public bool IsBarTweenComplete { get; private set; }

		public bool IsTutorialProgress { get; set; }

		public void UpdateProgress(DrinksWaterZone zone)
		{
			// First throws if the config has no step for the zone. A step of zero or less adds
			// nothing and marks the tween complete at once, so the water still gets dumped.
			float value = _configDrinks.BarProgressSteps.First(x => x.Zone == zone).Step;
			if (value <= 0f)
			{
				IsBarTweenComplete = true;

				return;
			}

			if (IsTutorialProgress)
			{
				// Tutorial progress fills the bar in one pour, with no fill sound.
				Progress = MaxValue;

				return;
			}
			
			WaterFillSound.Play();
			Progress += value;
			// Capped so extra steps past a full bar do not run above the slider maximum.
			Progress = Mathf.Min(Progress, MaxValue);
		}
		
		public void SetBarTweenComplete(bool isComplete)
		{
			IsBarTweenComplete = isComplete;
		}

		public void SetJetColor(Color color)
		{
			JetColor = color;
			Update();
		}
		
		public void Reset()
		{
			Progress = 0f;
			LateUpdate();
		}

		public void Init(float maxValue)
		{
			MaxValue = maxValue;
		}
		
		public bool IsCompleted()
		{
			return Progress >= MaxValue && IsBarTweenComplete;
		}
	}
}
