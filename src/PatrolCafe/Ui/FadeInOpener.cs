/*
 * Fades a CanvasGroup from transparent to opaque over _duration seconds, then raises IsOpened.
 * DoLateUpdate clears the flag, so it reads true only until the next late update.
 */
using DG.Tweening;
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class FadeInOpener : BaseViewMonoBehaviour, IWindowOpener
	{
		[SerializeField]
		private CanvasGroup _canvasGroup;
		[SerializeField]
		private float _duration = 1f;
		
		public bool IsOpened { get; private set; }

		public void Open()
		{
			if (_duration <= 0)
			{
				_canvasGroup.alpha = 1f;
				IsOpened = true;
				return;
			}
			
			_canvasGroup.alpha = 0;
			DOTween.To(() => _canvasGroup.alpha, a => _canvasGroup.alpha = a, 1, _duration)
				.OnComplete(() => IsOpened = true);
		}

		public override void DoLateUpdate()
		{
			IsOpened = false;
		}
	}
}
