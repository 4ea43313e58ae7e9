/*
 * Fades an Image's alpha up for Open or down for Close, and both share one tween. IsOpened and
 * IsClosed are consumed on read: the first read after a fade completes returns true and clears the
 * flag.
 */
using System;
using DG.Tweening;
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
	public class ImageFadeOpenerCloser : BaseViewMonoBehaviour, IWindowOpener, IWindowCloser
	{
		[SerializeField]
		private Image _image;
		[SerializeField]
		private float _duration = 1f;
		
		private Tweener _tweener;

		private bool _isOpened;
		private bool _isClosed;

		public bool IsOpened
		{
			get
			{
				if (_isOpened == false)
				{
					return false;
				}

				_isOpened = false;
				return true;
			}
			private set => _isOpened = value;
		}
		
		public bool IsClosed
		{
			get
			{
				if (_isClosed == false)
				{
					return false;
				}

				_isClosed = false;
				return true;
			}
			private set => _isClosed = value;
		}
		
		public void Open()
		{
			Fade(true, () => IsOpened = true);
		}

		public void Close()
		{
			Fade(false, () => IsClosed = true);
		}
		
		private void Fade(bool fadeIn, Action onComplete)
		{
			// Kill(false) stops the running fade without completing it, so its OnComplete never
			// fires. Only the newest request raises a flag.
			if (_tweener != null && _tweener.IsPlaying())
			{
				_tweener.Kill(false);
			}

			_tweener = DOTween.ToAlpha(() => _image.color, c => _image.color = c, fadeIn ? 1 : 0, _duration)
				.OnComplete(() => onComplete());
		}
	}
}
