/*
 * Renders the order timer: a slider with an icon pinned at the matching height, a green-zone fill,
 * and a freeze overlay that a coroutine fades in or out when the freeze state changes.
 */
using System.Collections;
using System.Collections.Generic;
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui.OrderTimeWindow
{
	public class OrderTimeWindowView : BaseWindowView
	{
		[SerializeField]
		private float _freezeInitTime = 1f;
		
		[SerializeField]
		private Slider _slider;
		[SerializeField]
		private Image _image;
		[SerializeField]
		private Image _greenLine;
		[SerializeField]
		private Image _freeze;
		
		private bool _freezeOn;
		private RectTransform _imageRT;

		protected override void Awake()
		{
			base.Awake();

			_imageRT = _image.GetComponent<RectTransform>();
		}

		public void SetSliderMinMax(float min, float max)
		{
			_slider.minValue = min;
			_slider.maxValue = max;
		}
		
		public void SetSliderValue(float value)
		{
			_slider.value = value;
			// The ratio to maxValue moves the icon. For example, a value of 15 with a maximum of
			// 30 puts its anchors at half height.
			SetImagePosition(value/_slider.maxValue);
		}
		
		public void SetSprite(Sprite sprite)
		{
			_image.sprite = sprite;
		}
		
		public void SetGreenLineSize(float value)
		{
			_greenLine.fillAmount = value;
		}

		public void SetFreezeIsOn(bool freezeOn)
		{
			// Only a change of state starts a fade, so calling this on every update with the same
			// state does nothing.
			if (_freezeOn != freezeOn)
			{
				_freezeOn = freezeOn;
				StartCoroutine(InitializeFreeze());
			}
		}

		private IEnumerator InitializeFreeze()
		{
			var tempColor = _freeze.color;
			var currentTime = 0f;
			// Alpha runs from 0 to 1 when turning on and from 1 to 0 when turning off. The overlay
			// is activated before a fade in and deactivated only after a fade out.
			var startAmount = _freezeOn ? 0f : 1f;
			var endAmount = _freezeOn ? 1f : 0f;
			if (_freezeOn)
			{
				_freeze.gameObject.SetActive(true);
			}
			
			while (currentTime < _freezeInitTime)
			{
				currentTime += UnityEngine.Time.deltaTime;
				var alpha = Mathf.Lerp(startAmount, endAmount, currentTime / _freezeInitTime);
				tempColor.a = alpha;
				_freeze.color = tempColor;

				yield return null;
			}

			if (_freezeOn == false)
			{
				_freeze.gameObject.SetActive(false);
			}
		}
		
		private void SetImagePosition(float normalizedHeight)
		{
			// Setting both vertical anchors to the same value and zeroing the y offset places the
			// image at that fraction of its parent's height.
			_imageRT.anchorMin = new Vector2(_imageRT.anchorMin.x, normalizedHeight);
			_imageRT.anchorMax = new Vector2(_imageRT.anchorMax.x, normalizedHeight);
			_imageRT.anchoredPosition = new Vector2(_imageRT.anchoredPosition.x, 0f);
		}
	}
}
