/*
 * Unity component for one mixer ingredient. It exposes its Rigidbody's drag, velocities and freeze
 * constraints, and its transform position and scale. It holds a per-frame down flag with the bowl
 * side, and positive and negative effects that it hands to an effects view, which it ticks from
 * its own update calls.
 */
using UnityEngine;

using PatrolCafe.Config;
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Mixer {
	public class MixerIngredientView : BaseViewMonoBehaviour {
		[SerializeField] Rigidbody _rigidBody;
		[SerializeField] IngredientId _ingredientId;
		[SerializeField] MixerIngredientEffectsView _ingredientEffectsView;

		public IngredientId IngredientId => _ingredientId;		

		public float Drag { set { _rigidBody.drag = value; } }
		public float DragAngular { set { _rigidBody.angularDrag = value; } }

		public Vector3 Velocity { set { _rigidBody.velocity = value; } }
		public Vector3 VelocityAngular { set { _rigidBody.angularVelocity = value; } }

		public bool IsActive => gameObject.activeSelf;
		public bool IsDown { get; private set; }
		public bool IsLeft { get; private set; }
		/// <summary>
		/// Reports falling only when the constraints are exactly FreezePositionZ, which
		/// SetCanFalling(true) sets. The FreezeAll set by SetCanFalling(false) reads as not
		/// falling.
		/// </summary>
		public bool IsFalling => RigidbodyConstraints.FreezePositionZ == _rigidBody.constraints;
		public bool IsPositiveDestrEffectActive { get; private set; }
		public bool IsNegativeDestrEffectActive { get; private set; }

		public void Awake() {
		}

		public Vector3 Position { 
			get {
				return transform.position;
			}

			set {
				transform.position = value;
			}
		}

		public Vector3 Scale {
			get {
				return transform.localScale;
			}

			set {
				transform.localScale = value;
			}
		}	

		public void SetIsDown(bool isDown, bool isLeft) {
			IsDown = isDown;
			IsLeft = isLeft;
		}

		public void SetActive(bool active) {
			gameObject.SetActive(active);
		}

		public void SetCanFalling(bool canFalling) {
			if(canFalling)
				_rigidBody.constraints = RigidbodyConstraints.FreezePositionZ;
			else 
				_rigidBody.constraints = RigidbodyConstraints.FreezeAll;
		}

		public override void DoUpdate() {
			base.DoUpdate();

			_ingredientEffectsView.DoUpdate();
		}

		public override void DoLateUpdate() {
			base.DoLateUpdate();

			_ingredientEffectsView.DoLateUpdate();
			// Down is cleared at the end of every late update, so a SetIsDown(true, ...) holds
			// only until the next DoLateUpdate.
			IsDown = false;
		}

		public void SetIsPositiveDestEffectActive(bool isActive) {
			// The effect starts only on a change from false to true. Repeated true calls just keep
			// the flag set.
			if(isActive && !IsPositiveDestrEffectActive)
				_ingredientEffectsView.SetRightIngredient();

			IsPositiveDestrEffectActive = isActive;
		}

		public void SetIsNegativeDestEffectActive(bool isActive) {
			if(isActive && !IsNegativeDestrEffectActive)
				_ingredientEffectsView.SetWrongIngredient();

			IsNegativeDestrEffectActive = isActive;
		}
	}
}
