/*
 * Holds the state of one dispensable ingredient. DispenserIngredientController copies the view's
 * landing flags and position into it, and it pushes activity, velocity, drag, solver multipliers
 * and the target position back to the view. TargetPosition and Drag are changeable properties, so
 * the controller can test IsChanged before it writes them to the view. SetVelocity raises a
 * one-frame flag that LateUpdated clears.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredient : OldBaseModelWithProperties, IDispenserIngredient
    {
        private readonly IngredientId _ingredientId;

        public DispenserIngredient(IngredientId ingredientId, DispenserIngredientController controller)
            : base(controller)
        {
            _ingredientId = ingredientId;
            TargetPosition = CreateProperty<Vector3>(UpdateTypes.LateUpdated);
            Drag = CreateProperty<float>(UpdateTypes.LateUpdated);
        }

        public bool IsActive { get; private set; }
        public bool IsDown { get; private set; }
        public bool IsCatcher { get; private set; }
        public bool IsCup { get; private set; }
        /// <summary>
        /// Pool flag used by DispenserIngredientsModel: only an inactive ingredient with this flag
        /// set is reused for a new drop.
        /// </summary>
        public bool IsReadyToDrop { get; set; }
        public bool IsVelocityChanged { get; private set; }
        public bool IsPause { get; set; }

        public int SolverIterationsMultiplier { get; private set; }
        public int SolverVelocityIterationsMultiplier { get; private set; }

        public IngredientId Id { get { return _ingredientId; } }

        public Vector3 Position { get; set; }

        public Vector3 Velocity { get; private set; }

        public ChangableProperty<Vector3> TargetPosition { get; private set; }

        public ChangableProperty<float> Drag { get; set; }

        protected override void LateUpdated()
        {
            base.LateUpdated();
            // Cleared after every late update, so the controller pushes a velocity to the view
            // only in the frame SetVelocity was called.
            IsVelocityChanged = false;
        }

        public void SetActive(bool active)
        {
            IsActive = active;
        }

        public void SetIsDown(bool isDown)
        {
            IsDown = isDown;
        }

        public void SetIsCorrect(bool isCorrect)
        {
            // The view's IsCorrect value is stored as IsCatcher; DispenserIngredientsModel counts
            // a landing only when this is true.
            IsCatcher = isCorrect;
        }

        public void SetIsCup(bool isCup)
        {
            IsCup = isCup;
        }

        public void SetVelocity(float velocity)
        {
            // Only the Y component is set; the model passes negative speeds, so the push points
            // down.
            Velocity = new Vector3(0f, velocity, 0f);
            IsVelocityChanged = true;
        }

        public void SetPhysicSolvers(int solver, int velocitySolver)
        {
            SolverIterationsMultiplier = solver;
            SolverVelocityIterationsMultiplier = velocitySolver;
        }
    }
}
