/*
 * Holds the state of one freezer ingredient. Its id, activity and moving flags are set by game
 * logic. FreezerIngredientController copies the claw and out flags and the position back from the
 * view, and pushes the start position to the view.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    public class FreezerIngredient: OldBaseModel
    {
        public FreezerIngredient(IngredientId ingredientId, FreezerIngredientController controller, ConfigFreezer configFreezer) : base(controller)
        {
            _configFreezer = configFreezer;
            _ingredientId = ingredientId;
        }

        public bool IsActive { get; private set; }

        public bool IsClaw { get; private set; }

        public bool IsOut { get; private set; }

        public bool IsMoving { get; private set; }
        /// <summary>
        /// This is a distance for the current frame, not a speed: a configured 2 units per second
        /// over a 0.02 s frame gives 0.04.
        /// </summary>
        public float HorizontalSpeed => _configFreezer.TrailHorizontalSpeed * UnityEngine.Time.deltaTime;

        public Vector3 StartPosition { get; set; }
        public Vector3 Position { get; set; }

        public IngredientId IngredientId => _ingredientId;

        public void SetActive(bool active)
        {
            IsActive = active;
        }

        public void SetIsClaw(bool isClaw)
        {
            IsClaw = isClaw;
        }

        public void SetIsOut(bool isOut)
        {
            IsOut = isOut;
        }

        public void SetIsMoving(bool isMoving)
        {
            IsMoving = isMoving;
        }

        private readonly IngredientId _ingredientId;
        private readonly ConfigFreezer _configFreezer;
    }
}
