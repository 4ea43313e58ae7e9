/*
 * Exposes the settings UI to its controller as polled state. Button clicks set boolean flags, and
 * toggle changes write into ChangableProperty values. DoUpdate clears the flags and resets the
 * properties. InitSettings seeds the toggles from the current audio state.
 */
using DRARITEC.MVC.Properties;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class SettingsWindowView : BaseWindowView
    {
        [SerializeField]
        private Button _buttonRestorePurchases;

        [SerializeField]
        private Button _buttonSupport;

        [SerializeField]
        private Button _buttonAgreement;

        [SerializeField]
        private Button _buttonPolicy;

        [Header("Music/Sounds")]
        [SerializeField]
        private Toggle _toggleMusic;

        [SerializeField]
        private Toggle _toggleSounds;

        public bool IsSupportClicked { get; private set; }

        public bool IsAgreementClicked { get; private set; }

        public bool IsPolicyClicked { get; private set; }

        public ChangableProperty<bool> IsMusicToggled { get; private set; }

        public ChangableProperty<bool> IsSoundsToggled { get; private set; }

        protected override void Awake()
        {
            base.Awake();

            // Created before the listeners are attached. InitSettings also writes to them, so it
            // must run after Awake.
            IsMusicToggled = new ChangableProperty<bool>();
            IsSoundsToggled = new ChangableProperty<bool>();
            // The restore purchases button is hidden and gets no listener.
            _buttonRestorePurchases.gameObject
                                   .SetActive(false);

            _buttonSupport.onClick.AddListener(() => IsSupportClicked = true);
            _buttonAgreement.onClick.AddListener(() => IsAgreementClicked = true);
            _buttonPolicy.onClick.AddListener(() => IsPolicyClicked = true);

            _toggleMusic.onValueChanged.AddListener(delegate(bool isOn)
                                                    {
                                                        IsMusicToggled.Value = isOn;
                                                    });
            _toggleSounds.onValueChanged.AddListener(delegate(bool isOn)
                                                     {
                                                         IsSoundsToggled.Value = isOn;
                                                     });
        }

        public void InitSettings(bool isMusicOff, bool areSoundsOff)
        {
            // A toggle that is on means the audio is off. Setting isOn raises onValueChanged when
            // the value changes, and that listener also writes the property.
            _toggleMusic.isOn  = isMusicOff;
            _toggleSounds.isOn = areSoundsOff;
            IsMusicToggled.Value = isMusicOff;
            IsSoundsToggled.Value = areSoundsOff;
            // Reset runs after both the toggle callbacks and the explicit writes, so it is the
            // last call made on the initial values.
            IsMusicToggled.Reset();
            IsSoundsToggled.Reset();
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            // A click flag stays true from the button callback until the next DoUpdate clears it.
            IsSupportClicked = false;
            IsAgreementClicked = false;
            IsPolicyClicked = false;
            IsMusicToggled.Reset();
            IsSoundsToggled.Reset();
        }
    }
}
