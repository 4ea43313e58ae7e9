/*
 * Tweens a CanvasGroup's alpha from its current value down to 0 over _duration seconds, then
 * raises IsClosed. DoLateUpdate clears the flag again, so it acts as a short-lived completion
 * signal.
 */
using DG.Tweening;
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class FadeOutCloser : BaseViewMonoBehaviour, IWindowCloser
	{
		[SerializeField]
		private CanvasGroup _canvasGroup;
		[SerializeField]
		private float _duration = 1f;

		public bool IsClosed { get; private set; }

		public void Close()
		{
			if (_duration <= 0)
			{
				_canvasGroup.alpha = 1f;
				IsClosed = true;
				return;
			}
			
			DOTween.To(() => _canvasGroup.alpha, a => _canvasGroup.alpha = a, 0, _duration)
				.OnComplete(() => IsClosed = true);
		}

		public override void DoLateUpdate()
		{
			IsClosed = false;
		}
	}
}
