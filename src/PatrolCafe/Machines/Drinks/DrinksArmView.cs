/*
 * A lever arm that the player drags from a top anchor toward a bottom anchor, tracked by a set of
 * bit flags. A press or drag registers only while the arm can move. Releasing it marks the arm
 * Stopped, unless it is already at the top, going back or blocked. SendArmBack tweens the arm to
 * the top at a configured speed and sets GoingBack. When that tween ends, IsArmTweenComplete
 * becomes true until the next DoLateUpdate clears it. Progress is the arm's distance from the top
 * divided by the track length, and it also sets the stick rotation.
 */
using System;
using DG.Tweening;
using DRARITEC.Audio;
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PatrolCafe.Machines.Drinks
{
	public class DrinksArmView : BaseViewMonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, 
									IPointerDownHandler, IPointerUpHandler
	{
		private const Sound DrinksLevelSound = Sound.DrinksLever;

		[SerializeField] private Transform _topArm;
		[SerializeField] private Transform _bottomArm;
		[SerializeField] private Transform _handleStick;
		[SerializeField] private GameObject _greenArrow;
		[SerializeField] private GameObject _redArrow;
		[SerializeField] private Transform _knob;

		private ConfigDrinks _configDrinks;
		private Tweener _tweener;

		private DrinksArmState _state;
		private Quaternion _startHandleStickRotation;

		public bool IsActive { get; set; }
		/// <summary>
		/// Runs from 0 at the top to 1 at the bottom: an arm 0.3 units below the top on a 1.2-unit
		/// track gives 0.25.
		/// </summary>
		public float Progress => (Position - TopArmPos).magnitude / TopBotMagnitude;
		
		public bool IsArmTweenComplete { get; private set; }
		public Vector3 PositionKnob => _knob.position;
		public bool IsStopped => HasState(DrinksArmState.Stopped);
		public bool IsGoingBack => HasState(DrinksArmState.GoingBack);
		public bool IsInputDown => HasState(DrinksArmState.Press);

		private Vector2 TopArmPos => _topArm.position;
		private Vector2 BottomArmPos => _bottomArm.position;
		private float TopBotMagnitude => (BottomArmPos - TopArmPos).magnitude;
		
		/// <summary>
		/// The top anchor's offset from the parent, set in Awake; Reset and the return tween use it
		/// as the local target position.
		/// </summary>
		private Vector2 TopPositionLocal { get; set; }

		private Vector2 Position
		{
			get => transform.position;
			set => transform.position = new Vector3(value.x, value.y, transform.position.z);
		}

		private Vector3 TargetLocalPosition => new Vector3(TopPositionLocal.x, TopPositionLocal.y, transform.localPosition.z);

		/// <summary>
		/// Input moves the arm only when it is active and none of Stopped, GoingBack or Blocked is
		/// set.
		/// </summary>
		private bool CanMove => !HasState(DrinksArmState.Stopped)
								&& !HasState(DrinksArmState.GoingBack)
								&& !HasState(DrinksArmState.Blocked)
								&& IsActive;

		/// <summary>
		/// True only when the arm sits within float epsilon of the top anchor, as it does after
		/// Reset or a finished return tween.
		/// </summary>
		private bool IsArmInTop => (transform.position - _topArm.position).magnitude < Mathf.Epsilon;

		private void Awake()
		{
			TopPositionLocal = TopArmPos - (Vector2)transform.parent.position;
		}

		public void Init(ConfigDrinks configDrinks)
		{
			_configDrinks = configDrinks;

			// The starting rotation is kept so SetStickRotation can add its angle on top of it,
			// rather than accumulate.
			_startHandleStickRotation = _handleStick.rotation;
		}

		/// <summary>
		/// Leaves Press and Blocked as they are; only Drag, Stopped and GoingBack are cleared.
		/// </summary>
		public void Reset()
		{
			transform.localPosition = TargetLocalPosition;
			SetStickRotation();
			
			if (_tweener != null && _tweener.IsPlaying())
			{
				_tweener.Kill();
				_tweener = null;
			}
			
			RemoveState(DrinksArmState.Drag | DrinksArmState.Stopped | DrinksArmState.GoingBack);
		}

		/// <summary>
		/// Blocked stops presses and drags through CanMove; the arrows show whether input is open
		/// (green) or shut (red).
		/// </summary>
		public void SetInputBlock(bool isBlocked)
		{
			if (isBlocked)
			{
				AddState(DrinksArmState.Blocked);
			}
			else
			{
				RemoveState(DrinksArmState.Blocked);
			}

			_greenArrow.SetActive(!isBlocked);
			_redArrow.SetActive(isBlocked);
		}

		public override void DoLateUpdate()
		{
			base.DoLateUpdate();

			// IsArmTweenComplete holds only until the next late update.
			IsArmTweenComplete = false;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (!CanMove)
			{
				return;
			}

			AddState(DrinksArmState.Press);
		}

		/// <summary>
		/// Only a press that passed CanMove leads to Stop, so clicks on a blocked arm do nothing.
		/// </summary>
		public void OnPointerUp(PointerEventData eventData)
		{
			if (!HasState(DrinksArmState.Press))
			{
				return;
			}
			
			RemoveState(DrinksArmState.Press);
			Stop();
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			ProceedDrag(eventData);
		}

		public void OnDrag(PointerEventData eventData)
		{
			ProceedDrag(eventData);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (!HasState(DrinksArmState.Drag))
			{
				return;
			}

			RemoveState(DrinksArmState.Drag);
			Stop();
		}

		/// <summary>
		/// Only one return tween runs at a time. Duration is distance / (ArmBackVelocityNormalized
		/// * track length): with 0.5 on a 2-unit track the speed is 1 unit/s, so an arm 1.5 units
		/// down takes 1.5 s. An arm already at the top gets no tween and no GoingBack flag.
		/// </summary>
		public void SendArmBack()
		{
			if (_tweener != null)
			{
				return;
			}

			var velocity = _configDrinks.ArmBackVelocityNormalized * TopBotMagnitude;
			float distanceToTop = (transform.position - _topArm.position).magnitude;
			if (distanceToTop < Mathf.Epsilon)
			{
				return;
			}
			
			var duration = distanceToTop / velocity;

			// The stick is turned on every tween step so it follows the arm back to 0°.
			_tweener = DOTween.To(() => transform.localPosition, pos =>
				{
					transform.localPosition = pos;
					SetStickRotation();
				}, 
					TargetLocalPosition, duration)
				.SetEase(Ease.Linear)
				.OnComplete(OnArmGotBack);

			RemoveState(DrinksArmState.Stopped);
			AddState(DrinksArmState.GoingBack);
		}

		/// <summary>
		/// The null check skips the callback once Reset has killed and cleared the tween.
		/// </summary>
		private void OnArmGotBack()
		{
			if (_tweener == null)
			{
				return;
			}

			IsArmTweenComplete = true;
			_tweener = null;

			RemoveState(DrinksArmState.GoingBack);
		}

		private void ProceedDrag(PointerEventData eventData)
		{
			if (!CanMove)
			{
				// Clearing pointerDrag detaches this object from the current drag, so it stops
				// getting drag events for it.
				eventData.pointerDrag = null;
				return;
			}

			AddState(DrinksArmState.Drag);

			// The lever sound starts on any allowed drag, even one the angle or distance checks
			// then filter out.
			if (!DrinksLevelSound.IsPlaying())
			{
				DrinksLevelSound.Play();
			}

			Vector2 delta = eventData.delta;
			if (!IsDragAngleSharpEnough(delta))
			{
				return;
			}

			if (!IsDragDistanceEnough(eventData))
			{
				return;
			}

			float burden = _configDrinks.ArmBurden;

			// The screen delta is mapped to world space through the press camera, so arm movement
			// matches the pointer in world units.
			var eventCamera = eventData.pressEventCamera;
			var posCurrent = eventData.position;
			Vector2 posPrev = posCurrent - eventData.delta;

			Vector3 posCurrentWorld = eventCamera.ScreenToWorldPoint(posCurrent);
			Vector3 posPrevWorld = eventCamera.ScreenToWorldPoint(posPrev);

			Vector3 deltaWorld = posCurrentWorld - posPrevWorld;

			Position = RecalcPosition(deltaWorld, Position, TopArmPos, BottomArmPos, burden);
			SetStickRotation();
		}

		/// <summary>
		/// Compares the cosine of the angle between the drag and the top-to-bottom direction with
		/// the cosine of ArmAngle. With 45°, the limit is about 0.707. A drag straight down the
		/// track gives 1 and passes, and any drag toward the top gives a negative value and fails,
		/// so the arm can only be pulled down.
		/// </summary>
		private bool IsDragAngleSharpEnough(Vector2 delta)
		{
			var armVector = BottomArmPos - TopArmPos;
			var angleCos = Vector2.Dot(delta.normalized, armVector.normalized);
			float cosOfEnough = Mathf.Cos(Mathf.Deg2Rad * _configDrinks.ArmAngle);

			return angleCos >= cosOfEnough;
		}

		/// <summary>
		/// Rejects drags until the pointer is at least MinDistanceToCountDrag world units from
		/// where it was pressed.
		/// </summary>
		private bool IsDragDistanceEnough(PointerEventData eventData)
		{
			float distanceToCountDrag = _configDrinks.MinDistanceToCountDrag;
			var camera = eventData.pressEventCamera;
			var posPressWorld = camera.ScreenToWorldPoint(eventData.pressPosition);
			var posWorld = camera.ScreenToWorldPoint(eventData.position);

			float distanceWorld = (posWorld - posPressWorld).magnitude;

			return distanceWorld >= distanceToCountDrag;
		}

		/// <summary>
		/// Takes the signed length of the world delta along the track, caps it at burden *
		/// deltaTime, then moves along the track and clamps. With burden 3 at 0.02 s per frame, the
		/// arm moves at most 0.06 units per frame however fast the pointer goes.
		/// </summary>
		private static Vector2 RecalcPosition(Vector2 delta, Vector2 currentPos, Vector2 top, Vector2 bottom, float burden)
		{
			var direction = bottom - top;

			var projectionTotal = Vector2.Dot(delta, direction) / direction.magnitude;

			projectionTotal = Mathf.Min(burden * UnityEngine.Time.deltaTime, projectionTotal); // Max drag speed limit.

			currentPos = Clamp(currentPos + projectionTotal * direction.normalized, top, bottom);

			return currentPos;
		}

		/// <summary>
		/// Clamps each axis to the box spanned by the two points, so the arm cannot pass either end
		/// of the track.
		/// </summary>
		private static Vector2 Clamp(Vector2 value, Vector2 one, Vector2 two)
		{
			float minX = Mathf.Min(one.x, two.x);
			float maxX = Mathf.Max(one.x, two.x);

			float minY = Mathf.Min(one.y, two.y);
			float maxY = Mathf.Max(one.y, two.y);

			float clampX = Mathf.Clamp(value.x, minX, maxX);
			float clampY = Mathf.Clamp(value.y, minY, maxY);

			return new Vector2(clampX, clampY);
		}

		/// <summary>
		/// The Stopped flag is what DrinksModel reads as the cue to send the arm back.
		/// </summary>
		private void Stop()
		{
			if (HasState(DrinksArmState.GoingBack) || HasState(DrinksArmState.Blocked) || IsArmInTop)
			{
				return;
			}
			
			AddState(DrinksArmState.Stopped);
		}

		/// <summary>
		/// True if any of the given flag bits is set, so a combined mask tests for any one of them.
		/// </summary>
		private bool HasState(DrinksArmState state)
		{
			return (_state & state) != 0;
		}

		private void AddState(DrinksArmState state)
		{
			_state = _state | state;
		}

		private void RemoveState(DrinksArmState state)
		{
			_state &= ~state;
		}

		private void SetStickRotation()
		{
			// The stick turns up to 180° over the full track: halfway down gives 90°.
			float stickAngle = 180f * Progress;
			
			_handleStick.rotation = _startHandleStickRotation * Quaternion.AngleAxis(stickAngle, Vector3.right);
		}
	}
}
