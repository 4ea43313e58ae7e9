/*
 * Slides a RectTransform's anchored position from wherever it is to _anchorPosTarget over
 * _duration seconds, then raises IsOpened. DoLateUpdate clears the flag, so it reads true only
 * until the next late update.
 */
using DG.Tweening;
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class MovingTweenWindowOpener : BaseViewMonoBehaviour, IWindowOpener
	{
		[SerializeField]
		private Vector2 _anchorPosTarget;
		[SerializeField]
		private RectTransform _rectTransform;
		[SerializeField]
		private float _duration = 1f;
		
		public bool IsOpened { get; private set; }

		public override void DoLateUpdate()
		{
			base.DoLateUpdate();
			
			IsOpened = false;
		}

		public void Open()
		{
			DOTween.To(() => _rectTransform.anchoredPosition, ap => _rectTransform.anchoredPosition = ap,
				_anchorPosTarget, _duration).OnComplete(() => IsOpened = true);
		}
	}
}
