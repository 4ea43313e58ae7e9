/*
 * Syncs one FreezerIngredient with its view in both directions. Updating pushes the start
 * position, activity and moving flags to the view only when they differ, plus the frame's
 * horizontal step. Updated then reads the claw flag, out flag and position back into the model.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    public class FreezerIngredientController : OldBaseController<FreezerIngredient, FreezerIngredientView>
    {
        public FreezerIngredientController(FreezerIngredientView view) : base(view) {}

        protected override void Updating()
        {
            HandleModelChanges();
        }

        protected override void Updated()
        {
            HandleViewChanges();
        }

        private void HandleViewChanges()
        {
            Model.SetIsClaw(View.IsClaw);
            Model.SetIsOut(View.IsOut);

            if (Model.Position != View.Position)
            {
                Model.Position = View.Position;
            }
        }

        private void HandleModelChanges()
        {
            if (Model.StartPosition != View.StartPosition)
            {
                View.SetStartPosition(Model.StartPosition);
            }

            if (Model.IsActive != View.IsActive)
            {
                View.SetActive(Model.IsActive);
            }

            if (Model.IsMoving != View.IsMoving)
            {
                View.SetIsMoving(Model.IsMoving);
            }

            // Set every frame because HorizontalSpeed depends on the current frame's deltaTime.
            View.Offset = Model.HorizontalSpeed;
        }
    }
}
