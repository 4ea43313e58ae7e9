/*
 * Drives one flask of the magic machine. It holds a count of ingredient portions, and each
 * DropLiquid removes one portion. Every count change records a start time and new targets for the
 * liquid sprite height and bubble collider height, as a fraction of their maximums. DoUpdate then
 * interpolates toward those targets over _dropAnimationTime using the injected time provider.
 * SetTimeProvider must be called before any count change. IsChanged marks a drop until the next
 * DoUpdate, and the button is hidden in late update once the flask is empty.
 */
using System;
using DRARITEC.MVC;
using PatrolCafe.Config;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Machines.Magic
{
	public class MagicFlaskView : BaseViewMonoBehaviour
	{
		[SerializeField]
		private GameObject _button;

		[SerializeField]
		private IngredientId _ingredientId;

		[SerializeField]
		private SpriteRenderer _liquid;

		[SerializeField]
		private float _maximumFillValue;

		[SerializeField]
		private float _maximumBubbleMaskHeight;

		[SerializeField]
		private BoxCollider2D _bubleColldier;

		[SerializeField]
		private float _dropAnimationTime = 1f;

		private ITimeProvider _timeProvider;
		private DateTime _animationStartTime;
		private float _targetFillValue;
		private float _startFillValue;
		private float _bubbleTargetValue;
		private float _bubbleCurrentValue;

		private int _maximumIngredientsCount;
		private int _currentIngredientsCount;

		private bool _isLiquidNeedUpdate;
		private bool _isClicked;
		private bool _isButtonActive;
		private bool _isReset;

		public bool IsChanged { get; private set; }
		public bool IsButtonActive { get { return _button.gameObject.activeSelf; } }
		public bool IsFlaskEmpty { get; private set; }
		public IngredientId Ingredient { get { return _ingredientId; } }
		public Color IngredientColor { get { return _liquid.color; } }

		/// <summary>
		/// The button centre is the average of its four world-space corners.
		/// </summary>
		public Vector3 BtnPosition
		{
			get
			{
				var btn = _button.GetComponent<RectTransform>();

				var btnCorners = new Vector3[4];
				Vector3 btnPosition = Vector3.zero;

				btn.GetWorldCorners(btnCorners);

				foreach (var corner in btnCorners)
				{
					btnPosition += corner;
				}

				btnPosition /= 4f;

				return btnPosition;
			}
		}

		public override void DoUpdate()
		{
			// Cleared at the start of each DoUpdate, so a drop stays flagged until the next
			// frame's DoUpdate.
			IsChanged = false;

			if (_isLiquidNeedUpdate)
			{
				CheckLiquidForUpdate();
			}
		}

		public override void DoLateUpdate()
		{
			// Done in late update, so the button is hidden in the same frame the last portion is
			// dropped.
			if (IsFlaskEmpty && IsButtonActive)
			{
				SetIsButtonActive(false);
			}
		}

		public void DoReset()
		{
			// Recalculates only when portions remain, animating the liquid down to empty.
			if (_currentIngredientsCount != 0)
			{
				_currentIngredientsCount = 0;
				RecalculateTargetLiquidLevel();
			}

			_button.SetActive(false);

			IsFlaskEmpty = false;
		}

		public void DropLiquid()
		{
			// Once empty, further drops are ignored; the flag is set when the count reaches zero
			// or below.
			if (IsFlaskEmpty) return;

			_currentIngredientsCount--;
			RecalculateTargetLiquidLevel();

			IsChanged = true;

			if (_currentIngredientsCount <= 0)
			{
				IsFlaskEmpty = true;
			}
		}

		public void SetIsChanged(bool isChanged)
		{
			IsChanged = isChanged;
		}

		public void SetIsButtonActive(bool isActive)
		{
			_button.gameObject.SetActive(isActive);
		}

		public void SetIngredientCount(int count)
		{
			_maximumIngredientsCount = count;

			_currentIngredientsCount = count;

			RecalculateTargetLiquidLevel();
		}

		public void SetTimeProvider(ITimeProvider timeProvider)
		{
			_timeProvider = timeProvider;
		}

		private void RecalculateTargetLiquidLevel()
		{
			_animationStartTime = _timeProvider.Now;
			_isLiquidNeedUpdate = true;

			// For example, a maximum of 4 with 3 left gives 0.75 of the maximum fill and bubble
			// heights.
			var fillPercent = (float)_currentIngredientsCount / (float)_maximumIngredientsCount;

			// Starting from the current sprite height lets a drop made mid-animation continue
			// smoothly from where the liquid is.
			_startFillValue = _liquid.size.y;
			_targetFillValue = fillPercent * _maximumFillValue;

			_bubbleCurrentValue = _bubleColldier.size.y;
			_bubbleTargetValue = fillPercent * _maximumBubbleMaskHeight;
		}

		private void CheckLiquidForUpdate()
		{
			// Elapsed time over _dropAnimationTime, clamped to 0..1; with 1 s duration and 0.5 s
			// elapsed, the heights are halfway.
			float normalizedTime = Mathf.Clamp01((float)_timeProvider.Now.Subtract(_animationStartTime).TotalSeconds / _dropAnimationTime);

			_liquid.size = new Vector2(_liquid.size.x, Mathf.Lerp(_startFillValue, _targetFillValue, normalizedTime));
			_bubleColldier.size = new Vector2(_bubleColldier.size.x, Mathf.Lerp(_bubbleCurrentValue, _bubbleTargetValue, normalizedTime));
			// The offset is the collider's centre, so half the height keeps its bottom edge at the
			// local origin while it resizes.
			_bubleColldier.offset = new Vector2(_bubleColldier.offset.x, _bubleColldier.size.y / 2f);

			// Clamp01 returns exactly 1 once the duration has passed, so the animation stops
			// reliably.
			if (normalizedTime == 1f)
			{
				_isLiquidNeedUpdate = false;
			}
		}
	}
}
