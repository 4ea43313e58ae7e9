/*
 * Drives the dressroom screen. At construction it builds one girl controller for every girl the
 * spawner can make, marks each girl visible from saved progress, and hands the girl models to the
 * dressroom model. Each frame it updates the girl controllers and copies the model's rotation to
 * the view. When the model's shown flag changes, it shows or hides the view and stores the view's
 * render texture back in the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Wardrobe
{
    public class DressroomController : BaseController<IDressroomModel, IDressroomView>
    {
        private List<DressroomGirlController> _girlControllers;

        public DressroomController(IDressroomModel model, IDressroomView view, DressroomGirlsSpawner spawner,
            GirlsProgress girlsProgress) : base(model, view)
        {
            SpawnDressroomGirls(spawner, girlsProgress);

            // Model.Init must follow spawning, because the dressroom model finds girls only among
            // these models.
            var girlModels = _girlControllers.Select(x => x.Model).ToList();
            Model.Init(girlModels);
        }

        protected override void Updating()
        {
            base.Updating();
            foreach (var controller in _girlControllers)
            {
                controller.Update();
            }

            View.SetRotation(Model.Rotation);

            // IsShown works as a change flag: the view is shown or hidden only on a frame where
            // the flag changed, and Reset clears it so later frames skip this block.
            if (!Model.IsShown.IsChanged) return;
            if (Model.IsShown.Value)
            {
                View.Show(Model.TextureSize);
            }
            else
            {
                View.Hide();
            }

            Model.IsShown.Reset();
            // This runs after Show or Hide, so the model gets the texture the view just created,
            // or the null the view holds after Hide.
            Model.UpdateRenderTexture(View.RenderTexture);
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();
            foreach (var controller in _girlControllers)
            {
                controller.LateUpdate();
            }
        }
        
        // PRIVATE METHODS ============================================================================================ PRIVATE METHODS
        
        private void SpawnDressroomGirls(DressroomGirlsSpawner spawner, GirlsProgress girlsProgress)
        {
            _girlControllers = new List<DressroomGirlController>();
            // Every enum value is tried. Values the spawner cannot build come back as null and are
            // skipped, so the list can hold fewer entries than the enum.
            foreach (Girls girl in Enum.GetValues(typeof(Girls)))
            {
                var controller = spawner.MakeNewDressroomGirlController(girl);
                if (controller == null) continue;

                var isAvailable = girlsProgress.IsGirlAvailable(girl);
                // Visibility is set once here from progress; later changes go through the
                // dressroom model's SetVisible.
                controller.Model.SetVisible(isAvailable);
                _girlControllers.Add(controller);
            }
        }
    }
}
