/*
 * Drives the oven's visuals from values pushed in each frame: the temperature marker and fire
 * brightness, the movable target band, smoke colour and emission, the sprite being baked, and the
 * bake button. A button press is latched in IsBakeButtonClicked until DoLateUpdate clears it, so
 * it counts for one frame. The first press after activation lights the oven and plays the start
 * sound. The light only goes out again when the view is deactivated.
 */
using DRARITEC.Audio;
using DRARITEC.MVC;

using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Machines.Bake
{
    public class BakeView : BaseMachineView
    {
        private const Sound BakeryStartSound = Sound.BakeryStartWork;
        #region Fields

        [SerializeField]
        private BakeZoneView _bakeZone;

        [SerializeField]
        private SpriteRenderer _fire;

        [SerializeField]
        private SpriteRenderer _newLight;

        [SerializeField]
        private SpriteRenderer _glass;

        [SerializeField]
        private SpriteRenderer _bakingSpriteRenderer;

        [SerializeField]
        private Button _bakeButton;

        [SerializeField]
        private GameObject _light;

        [SerializeField]
        private ParticleSystem _smokeFx;

        /// <summary>
        /// The two bound transforms map a normalized temperature of 0..1 to the world height of the
        /// _level marker.
        /// </summary>
        [Header("настройки ограничений для уровня запекания")]
        [SerializeField]
        private Transform _topBakeZone;

        [SerializeField]
        private Transform _botBakeZone;

        [SerializeField]
        private Transform _level;

        [Space]
        [SerializeField]
        private Transform _clickableBakeButton;

        private float _jumpForce;

        private float _fillAmountCash;

        private bool _isActive;

        private bool _isBakeButtonClicked;
        #endregion

        #region взаимодействие с view

        public Vector3 PositionTemperatureIndicator => _level.position;

        #endregion

        /// <summary>
        /// Mathf.Lerp clamps its factor, so a value outside 0..1 pins the marker to the bottom or
        /// top bound. For example, 0.25 places it a quarter of the way up, and only y changes.
        /// </summary>
        public void SetTemperatureLevel(float temperatureLevel)
        {
            float y = Mathf.Lerp(_botBakeZone.position.y, _topBakeZone.position.y, temperatureLevel);
            _level.position = new Vector3(_level.position.x, y, _level.position.z);
            SetFireIntensity(temperatureLevel);
        }

        public void SetBakeZone(float targetPositionNormalized, float height)
        {
            _bakeZone.SetCentre(targetPositionNormalized);
            _bakeZone.SetHeight(height);
        }

        public bool IsBakeButtonClicked
        {
            get => _isBakeButtonClicked;
            // The setter lights the oven only on a true value; clearing the flag leaves the light
            // as it is.
            private set
            {
                _isBakeButtonClicked = value;
                if (_isBakeButtonClicked)
                {
                    SetLightOn();
                }
            }
        }

        public Vector3 PositionBakeButton => _clickableBakeButton.position;

        protected override void Awake()
        {
            base.Awake();
            _bakeButton.onClick.AddListener(Click);
        }

        public override void SetIsActive(bool isActive)
        {
            base.SetIsActive(isActive);

            // Clicks are blocked while inactive, so IsBakeButtonClicked can only become true while
            // the machine runs.
            _bakeButton.interactable = isActive;

            if (!isActive)
            {
                // Switching the light off here re-arms SetLightOn, so the start sound plays again
                // on the first press of the next session.
                _light.SetActive(false);
            }
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            // Clears the latched press at the end of the frame, so each click counts for a single
            // frame.
            IsBakeButtonClicked = false;
        }

        private void Click()
        {
            IsBakeButtonClicked = true;
        }

        private void SetLightOn()
        {
            // The oven is already lit, so the method returns instead of replaying the start sound
            // on every later press.
            if (_light.activeSelf)
            {
                return;
            }
            if (IsBakeButtonClicked)
            {
                 _light.SetActive(true);
                BakeryStartSound.Play();
            }
        }

        #region Smoke

        public void SetSmoke(Color smokeColor)
        {
            SetSmokeActive(true);
            SetSmokeColor(smokeColor);
        }

        public void SetSmokeActive(bool active)
        {
            // The emission module is a handle to the system's settings, so writing to this local
            // copy changes the particle system itself.
            ParticleSystem.EmissionModule emission = _smokeFx.emission;
            emission.enabled = active;
        }

        #endregion
        public void SetCookedIngridientSprite(Sprite sprite)
        {
            _bakingSpriteRenderer.sprite = sprite;
        }

        private void SetSmokeColor(Color color)
        {
            // startColor applies to particles emitted from now on; smoke already in the air keeps
            // its old colour.
            ParticleSystem.MainModule main = _smokeFx.main;
            main.startColor = color;
        }

        /// <summary>
        /// Fire and light become more opaque as temperature rises while the glass fades the
        /// opposite way. At 0.25, fire and light alpha are 0.25 and glass alpha is 0.75.
        /// Renderer.material gives this renderer its own material instance, so objects sharing the
        /// original material are unaffected.
        /// </summary>
        private void SetFireIntensity(float temperature)
        {
            Color color = _fire.material.color;
            color.a = temperature;
            _fire.material.color = color;
            color = _newLight.material.color;
            color.a = temperature;
            _newLight.material.color = color;
            color = _glass.material.color;
            color.a = 1 - temperature;
            _glass.material.color = color;
        }
    }

}
