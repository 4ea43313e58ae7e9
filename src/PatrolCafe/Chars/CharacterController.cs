/*
 * Drives a character view from its model's movement state: StartingToMove starts the path and
 * becomes Moving, Moving becomes FinishedMoving when the view stops, and FinishedMoving lasts one
 * update before Idle.
 */
using System;
using DRARITEC.MVC;


namespace PatrolCafe.Chars
{
  public class CharacterController : BaseController<CharacterModel, CharacterView>
  {
    public CharacterController(CharacterModel model, CharacterView view) : base(model, view)
    {
    }

    protected override void Updated()
    {
      base.Updated();
      HandleModelChanges();
      // Position and completion are synced after the state step, so the model reflects this
      // update's view.
      Model.Position = View.Position;
      Model.SetIsMoveComplete(View.IsMovingFinished);
    }

    private void HandleModelChanges()
    {
      switch (Model.State)
      {
        case CharacterStates.Idle:
          break;

        case CharacterStates.StartingToMove:
          View.Move(Model.WayPoints);
          Model.SetState(CharacterStates.Moving);
          break;

        case CharacterStates.Moving:
          if (View.IsMovingFinished)
          {
            Model.SetState(CharacterStates.FinishedMoving);
          }
          break;

        case CharacterStates.FinishedMoving:
          Model.SetState(CharacterStates.Idle);
          break;

        case CharacterStates.Destroyed:
          // Unity's bool check on the view is false once the view has been destroyed, so later
          // Destroyed updates don't destroy it again.
          if (View)
          {
            View.Destroy();
          }
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
