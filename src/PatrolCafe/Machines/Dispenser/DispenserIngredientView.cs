/*
 * Physics view of one ingredient, wrapping its rigidbody and transform. Collision code sets the
 * landing flags through SetIsDown, the controller reads them in Updated, and DoLateUpdate clears
 * them, so each one lasts one frame. Velocity, drag, activity and solver counts are written by the
 * controller from the model.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredientView : BaseViewMonoBehaviour
    {
        [SerializeField] private Rigidbody _rigidBody;
        [SerializeField] private IngredientId _ingredientId;
        /// <summary>
        /// Stored so the controller can tell whether the model's multipliers have already been
        /// applied.
        /// </summary>
        private int _solverIterationsMultiplier = 1;
        private int _solverVelocityIterationsMultiplier = 1;

        public IngredientId IngredientId => _ingredientId;
        public bool IsActive => gameObject.activeSelf;

        public bool IsDown { get; private set; }

        public bool IsCorrect { get; private set; }

        public bool IsCup { get; private set; }

        public int SolverIterationsMultiplier => _solverIterationsMultiplier;

        public int SolverVelocityIterationsMultiplier => _solverVelocityIterationsMultiplier;

        public void Awake()
        {
            // Base position iteration count that SetPhysicSolvers multiplies.
            _rigidBody.solverIterations = 20;
        }

        public Vector3 Velocity
        {
            // Write-only; the model keeps the velocity it sent and nothing reads it back.
            set { _rigidBody.velocity = value; }
        }

        public float Drag
        {
            get { return _rigidBody.drag; }
            set { _rigidBody.drag = value; }
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            IsDown = false;
            IsCup = false;
            IsCorrect = false;
        }

        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// Callers that pass only isDown get IsCorrect and IsCup false.
        /// </summary>
        public void SetIsDown(bool isDown, bool isCorrect = false, bool isCup = false)
        {
            IsDown = isDown;
            IsCorrect = isCorrect;
            IsCup = isCup;
        }

        public void SetPhysicSolvers(int solver, int velocitySolver)
        {
            _solverIterationsMultiplier = solver;
            _solverVelocityIterationsMultiplier = velocitySolver;
            // Multiplies the current counts rather than setting them: with a multiplier of 2, the
            // position iterations go from 20 to 40, and a second call with 2 would make them 80.
            _rigidBody.solverIterations *= solver;
            _rigidBody.solverVelocityIterations *= velocitySolver;
        }
    }
}
