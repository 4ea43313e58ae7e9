/*
 * Model state for one ingredient dropped into the mixer, mirrored with its view by
 * MixerIngredientController. Velocity, angular velocity and target position are change-tracked
 * properties registered for the late-updated pass, while Scale starts at Vector3.one and is
 * registered for the updated pass. Position, IsDown and IsLeft are filled in from the view. The
 * two destruction-effect flags can only be switched on here.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    //--------------------------------------------------------------------------------------------------------------------------------------//
    public class MixerIngredient : OldBaseModelWithProperties, IMixerIngredient
    {
        //___________________________________________________________________________________________________________
        private readonly IngredientId _ingredientId;
        private ChangableProperty<Vector3> _scale;

        //___________________________________________________________________________________________________________
        public bool IsActive { get; private set; }
        public bool IsDown { get; private set; }
        public bool IsLeft { get; private set; }
        /// <summary>
        /// Has a public setter, but SetActive(false) also clears it.
        /// </summary>
        public bool IsScaling { get; set; }
        public bool CanFalling { get; private set; }
        public IngredientId IngredientId => _ingredientId;
        public Vector3 Position { get; set; }
        /// <summary>
        /// Filled from the view's scale when the controller receives this model.
        /// </summary>
        public Vector3 ViewScale { get; set; }
        /// <summary>
        /// When flagged as changed, the controller writes this value straight into the view's
        /// position.
        /// </summary>
        public ChangableProperty<Vector3> TargetPosition { get; private set; }
        public bool IsPositiveDestrEffectActive { get; private set; }
        public bool IsNegativeDestrEffectActive { get; private set; }

        /// <summary>
        /// Copied into the view only once, when the controller receives the model; later changes
        /// are not pushed.
        /// </summary>
        public float Drag { get; set; }
        public float DragAngular { get; set; }
        public ChangableProperty<Vector3> Velocity { get; private set; }
        public ChangableProperty<Vector3> VelocityAngular { get; private set; }
        public ChangableProperty<Vector3> Scale { get; private set; }

        //___________________________________________________________________________________________________________
        public MixerIngredient(IngredientId ingredientId, MixerIngredientController controller) : base(controller)
        {
            _ingredientId = ingredientId;

            Velocity = CreateProperty<Vector3>(UpdateTypes.LateUpdated);
            VelocityAngular = CreateProperty<Vector3>(UpdateTypes.LateUpdated);
            TargetPosition = CreateProperty<Vector3>(UpdateTypes.LateUpdated);
            Scale = CreateProperty(Vector3.one, UpdateTypes.Updated);
        }

        //___________________________________________________________________________________________________________
        public void SetActive(bool active)
        {
            IsActive = active;
            
            // Deactivating also stops any scaling, so reactivation starts with scaling off.
            if (!active)
                IsScaling = false;
        }

        public void SetIsDown(bool isDown)
        {
            IsDown = isDown;
        }

        public void SetIsLeft(bool isLeft)
        {
            IsLeft = isLeft;
        }

        public void SetCanFalling(bool isFalling)
        {
            CanFalling = isFalling;
        }

        /// <summary>
        /// No method here switches the effect off again; the controller forwards the flag to the
        /// view when the two differ.
        /// </summary>
        public void SetPositiveDestrEffectActive()
        {
            IsPositiveDestrEffectActive = true;
        }

        public void SetNegativeDestrEffectActive()
        {
            IsNegativeDestrEffectActive = true;
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------//
}
