/*
 * Scene side of the freezer. It exposes the claw's start size, positions and button click to
 * FreezerController, and it draws what the controller sends back: claw length, check indicator
 * state and ice cream scoops. DoLateUpdate clears the button's click flag and drives the scoop
 * creator.
 */
using DRARITEC.Audio;
using PatrolCafe.Config;
using PatrolCafe.Input;
using PatrolCafe.Machines.Dispenser;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    public class FreezerView : BaseMachineView
    {
        [SerializeField] private Transform _spawnPoint;
        [SerializeField] private DispenserCheckIndicator _checkIndicator;
        [SerializeField] private FreezerIceCreamBallsCreator _freezerIceCreamBallsCreator;
        
        [Header("Объекты 'клешни'")]
        [SerializeField] private SpriteRenderer _clawSpriteRenderer;
        [SerializeField] private Transform _checkersTransform;

        [Space]
        [SerializeField] private ClickableMonoBehaviour _clawButton;

        /// <summary>
        /// Read from the sprite's current size, so it equals the start size only until
        /// SetClawSpriteSize first changes it.
        /// </summary>
        public Vector2   ClawStartSize    => _clawSpriteRenderer.size;
        public Vector3   ClawPosition     => _checkersTransform.position;
        public Vector3   ButtonPosition   => _clawButton.transform.position;
        public Vector3   ProgressBarPosition => ProgressProjectilesPosition;
        public bool      IsButtonClicked  => _clawButton.IsClicked;

        private float _checkersStartYPos;

        protected override void Awake()
        {
            base.Awake();
            // Stores the checkers' y plus the starting claw height. SetClawSpriteSize places them
            // at this value minus the current height, so at the start height they stay put, and
            // growing by 0.5 lowers them by 0.5.
            _checkersStartYPos = _checkersTransform.localPosition.y + ClawStartSize.y;
        }
        
        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            
            // Clears the click here, so IsButtonClicked does not stay true beyond this late
            // update.
            if (_clawButton.IsClicked)
            {
                _clawButton.Reset();
            }

            _freezerIceCreamBallsCreator.DoLateUpdate();
        }

        public void SetClawSpriteSize(float clawSizeY)
        {
            // Changes only y; the two-argument constructor also sets local z to 0.
            _checkersTransform.localPosition = new Vector3(_checkersTransform.localPosition.x, _checkersStartYPos - clawSizeY);
            _clawSpriteRenderer.size = new Vector2(_clawSpriteRenderer.size.x, clawSizeY);
        }
        
        public void SetIsIndicatorActive(bool isActive)
        {
            _checkIndicator.SetIsActive(isActive);
        }

        public void SetIsCorrectIngredient(bool isCorrect)
        {
            _checkIndicator.SetIsCorrectIndicator(isCorrect);
        }

        public void CreateIceCreamBall(IngredientId id)
        {
            _freezerIceCreamBallsCreator.CreateNewIceCream(id);
        }
    }
}
