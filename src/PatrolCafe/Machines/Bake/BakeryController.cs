/*
 * Connects the bakery model to its view each frame. Updating pushes temperature, the target band,
 * smoke and the ingredient sprite to the view, and copies the button and indicator positions back
 * into the model for other users. LateUpdating turns a button press seen by the view into a
 * temperature boost on the model, but only while the machine is active.
 */
using DRARITEC.Audio;
using DRARITEC.MVC;

using PatrolCafe.Config;

using System.Linq;

using UnityEngine;

namespace PatrolCafe.Machines.Bake
{
    public class BakeryController : BaseMachineController<BakeryModel, BakeView>
    {
        private readonly ConfigBake _configBake;
        /// <summary>
        /// Records that the ingredient sprite is already set for the current session, so the config
        /// lookup runs once per activation.
        /// </summary>
        private bool _hasSprite;


        protected BakeryController(BakeView view, BakeryModel model, ConfigBake configBake) : base(model, view)
        {
            _configBake = configBake;
        }

        protected override void Updating()
        {
            base.Updating();
            View.SetTemperatureLevel(Model.Temperature);
            // The model stores a half width, so doubling it gives the green band's full height;
            // the yellow margin is not part of what is drawn here.
            View.SetBakeZone(Model.TargetTemperature, Model.DeltaTargetTemperature * 2);
            SetSmoke();
            SetBakeSprite();
            Model.PositionBakeButton = View.PositionBakeButton;
            Model.PositionTemperatureIndicator = View.PositionTemperatureIndicator;
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            // Presses while inactive are dropped, and the model's click flag is raised only for
            // presses that also reach IncreaseTemperature.
            if (!View.IsBakeButtonClicked || !Model.IsActive)
            {
                return;
            }

            Model.IsBakeButtonClicked = true;
            Model.IncreaseTemperature();
        }

        #region methods

        private void SetBakeSprite()
        {
            if (Model.IsActive)
            {
                if (!_hasSprite)
                {
                    View.SetCookedIngridientSprite(GetBakeSprite());
                    _hasSprite = true;
                }
            }
            else
            {
                // Clearing the flag on deactivation makes the next activation look the sprite up
                // again, which picks up a changed target ingredient.
                View.SetCookedIngridientSprite(null);
                _hasSprite = false;
            }
        }

        private Sprite GetBakeSprite()
        {
            // Takes the first config entry whose ingredient id matches; with no match the oven
            // shows no baked sprite.
            ConfigBakeIngredientSprite bakeIngredientSprite = _configBake.BakeIngredientSprites.FirstOrDefault(p => p.IngredientId == Model.TargetIngredient.Id);

            return bakeIngredientSprite == null ? null : bakeIngredientSprite.BakeSprite;
        }

        private void SetSmoke()
        {
            if (Model.IsSmokeOn && Model.IsActive)
            {
                // Black smoke means the temperature is above both bands and selects the
                // wrong-colour setting; the green and yellow zones use the right-colour one.
                View.SetSmoke(Model.IsSmokeBlack ? _configBake.ColorSmokeWrong : _configBake.ColorSmokeRight);
            }
            else
            {
                View.SetSmokeActive(false);
            }
        }

        #endregion

    }

}
