/*
 * One cuttable piece of a fruit. Awake records its local pose and the mark sprite size, and
 * ShowMark widens and shows the mark. PlayCutAnimation uses DOTween to move the piece away from
 * its mark while rotating it, and calls back when the rotation ends. ResetToDefaults completes any
 * running tweens and restores the pose and the mark, so the fruit can be cut again.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
	public class Slice : MonoBehaviour, ISlice
	{
		[SerializeField]
		private GameObject _mark;

		private SpriteRenderer _markSprite;
		/// <summary>
		/// Animation defaults in world units, degrees and seconds; Configure replaces them.
		/// </summary>
		private float _moveX = 0.025f;
		private float _moveY = -0.010f;
		private float _rotate = 10;
		private float _time = 1;
		private Vector3 _defaultPosition;
		private Quaternion _defaultRotation;
		private Vector2 _size;
		private Tween _moveTweener;
		private Tween _rotateTweener;

		public float Position
		{
			get { return _mark.transform.position.x; }
		}

		/// <summary>
		/// FruitCutterController uses this value to test whether the laser is on the mark.
		/// </summary>
		public float Width { get { return _markSprite.bounds.size.x; } }

		public void Configure( ISliceConfig config )
		{
			_moveX = config.AnimationMoveX;
			_moveY = config.AnimationMoveY;
			_rotate = config.AnimationRotateOffset;
			_time = config.AnimationTime;
		}

		public void ResetToDefaults()
		{
			if( _moveTweener != null )
			{
				// Complete jumps any running tween to its end before the default pose is restored,
				// so no tween keeps moving the piece afterwards.
				_moveTweener.Complete();
			}

			if( _rotateTweener != null )
			{
				_rotateTweener.Complete();
			}
			transform.localPosition = _defaultPosition;
			transform.localRotation = _defaultRotation;

			_markSprite.size = _size;
			_mark.SetActive( false );
		}

		public void ShowMark( float width )
		{
			// Only the width changes; the height stays at the size recorded in Awake.
			_markSprite.size = new Vector2( width, _size.y );
			_mark.SetActive( true );
		}

		public void PlayCutAnimation( Action onCompleteCallback )
		{
			_mark.SetActive( false );

			// The piece moves away from its mark. Left of the mark it shifts by -moveX and rotates
			// by +rotate; otherwise it shifts by +moveX and rotates by -rotate. In both cases y
			// shifts by moveY.
			if( transform.position.x < _mark.transform.position.x )
			{
				_moveTweener = transform.DOMove( transform.position + new Vector3( -_moveX, _moveY, 0 ), _time );
				// Only the rotation tween carries the callback. Both tweens share _time, so they
				// end together.
				_rotateTweener = transform.DOLocalRotateQuaternion( transform.localRotation * Quaternion.Euler( 0, 0, _rotate ), _time ).OnComplete( () => onCompleteCallback() );
			}
			else
			{
				_moveTweener = transform.DOMove( transform.position + new Vector3( _moveX, _moveY, 0 ), _time );
				_rotateTweener = transform.DOLocalRotateQuaternion( transform.localRotation * Quaternion.Euler( 0, 0, -_rotate ), _time ).OnComplete( () => onCompleteCallback() );
			}
		}

		public void Awake()
		{
			// The defaults are captured at Awake, so ResetToDefaults returns the piece to its
			// scene pose.
			_defaultPosition = transform.localPosition;
			_defaultRotation = transform.localRotation;
			_markSprite = _mark.GetComponent<SpriteRenderer>();
			_size = _markSprite.size;
		}
	}
}
