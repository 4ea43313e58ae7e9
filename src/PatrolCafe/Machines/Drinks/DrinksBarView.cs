/*
 * A slider bar that animates toward the model's progress with DOTween at BarFillVelocity, with jet
 * and star particles running while progress is ahead of the slider. IsBarTweenComplete is set when
 * a fill tween ends and cleared on the next DoLateUpdate.
 */
using DG.Tweening;
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Machines.Drinks
{
	public class DrinksBarView : BaseViewMonoBehaviour
	{
		[SerializeField] private Slider _bar;
		[SerializeField] private ParticleSystem _jet;
		[SerializeField] private ParticleSystem _stars;

		private Tweener _tweener;
		private ConfigDrinks _configDrinks;
		
		private bool _areStarsPlaying;

		private const float Eps = 0.0001f;

		public float MaxValue => _bar.maxValue;

		public bool IsBarTweenComplete { get; private set; }

		public void Init(ConfigDrinks configDrinks)
		{
			_configDrinks = configDrinks;
		}

		/// <summary>
		/// Duration is the gap divided by BarFillVelocity: slider at 2, progress 5 and velocity 1.5
		/// give 2 s. Gaps under Eps are ignored. While a tween runs, new targets are skipped, and
		/// the next call after it ends starts toward the latest value.
		/// </summary>
		public void UpdateBar(float progress)
		{
			float progressDelta = progress - _bar.value;
			UpdateEffects(progressDelta > 0f);

			float delta = Mathf.Abs(progressDelta);
			if (delta < Eps)
			{
				return;
			}

			if (_tweener != null)
			{
				return;
			}

			float velocity = _configDrinks.BarFillVelocity;
			float duration = delta / velocity;

			_tweener = _bar.DOValue(progress, duration)
						.OnComplete(KillTween);
		}

		public void UpdateJetColor(Color color)
		{
			var trails = _jet.trails;
			trails.colorOverTrail = color;		
		}

		public override void DoLateUpdate()
		{
			base.DoLateUpdate();

			IsBarTweenComplete = false;
		}

		/// <summary>
		/// The flag keeps the particles from being restarted or stopped again every frame.
		/// </summary>
		private void UpdateEffects(bool isPouring)
		{
			if (isPouring && !_areStarsPlaying)
			{
				_areStarsPlaying = true;
				
				_jet.Play();
				_stars.Play();
			}
			else if (!isPouring && _areStarsPlaying)
			{
				_areStarsPlaying = false;
				
				_jet.Stop();
				_stars.Stop();
			}
		}

		private void KillTween()
		{
			if (_tweener == null)
			{
				return;
			}

			IsBarTweenComplete = true;
			_tweener.Kill();
			_tweener = null;
		}
	}
}
