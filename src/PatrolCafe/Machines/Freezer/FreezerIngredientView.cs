/*
 * Unity view for one freezer ingredient. It holds the ingredient id set in the inspector and moves
 * itself sideways by Offset on each DoUpdate while IsMoving is set. CatchIngredient raises the
 * one-frame flags IsClaw, IsOut and IsCorrect, and DoLateUpdate clears them again. SetActive and
 * SetStartPosition both put the object at StartPosition, so a reactivated object starts again from
 * its start point.
 */
using DRARITEC.Audio;
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
	public class FreezerIngredientView : BaseViewMonoBehaviour
	{
		private const Sound EngulfSound = Sound.FreezerEngulf;
		
		[SerializeField]
		private IngredientId _ingredientId;

		public Vector3 StartPosition { get; set; }

		public IngredientId IngredientId
		{
			get
			{
				return _ingredientId;
			}
		}

		public bool IsActive { get { return gameObject.activeSelf; } }
		public bool IsCorrect { get; private set; }
		public bool IsClaw { get; private set; }
		public bool IsOut { get; private set; }
		public bool IsMoving { get; private set; }

		public float Offset { get; set; }
		public Vector3 Position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public override void DoUpdate()
		{
			if( IsMoving )
			{
				// Offset is a fixed step per call with no deltaTime scaling. For example, an
				// Offset of 0.05 moves the view 0.05 units on each DoUpdate.
				Position += new Vector3( Offset, 0 );
			}
		}

		public override void DoLateUpdate()
		{
			base.DoLateUpdate();

			// Clearing the flags here means a catch is visible only until the next DoLateUpdate
			// call.
			IsClaw = false;
			IsCorrect = false;
			IsOut = false;
		}

		
		public void SetIsMoving( bool isMoving )
		{
			IsMoving = isMoving;
		}

		public void SetActive( bool active )
		{
			gameObject.SetActive( active );
			// The object snaps back to StartPosition whether it is being activated or deactivated.
			Position = StartPosition;
		}

		public void CatchIngredient( bool isClaw = false )
		{
			if( isClaw )
			{
				// Only claw catches play the engulf sound.
				EngulfSound.Play();
			}
			IsClaw = isClaw;
			IsOut = true;
			IsCorrect = true;
		}

		public void SetStartPosition( Vector3 position )
		{
			StartPosition = position;
			Position = position;
		}
	}
}
