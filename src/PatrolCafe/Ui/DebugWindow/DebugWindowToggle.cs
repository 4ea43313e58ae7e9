/*
 * One named debug toggle whose user changes surface through the Toggled property. InitState must
 * run before DoUpdate, because DoUpdate calls Toggled.Reset every frame.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace PatrolCafe.Ui.DebugWindow
{
    public class DebugWindowToggle : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Toggle _toggle;
        [SerializeField]
        private Text _name;
        
        public ChangableProperty<bool> Toggled { get; private set; }

        private void Awake()
        {
            _toggle.onValueChanged.AddListener(OnToggleClicked);
        }

        public void InitName(string entityName)
        {
            _name.text = entityName;
        }

        public void InitState(bool isOn)
        {
            _toggle.isOn = isOn;
            Toggled = new ChangableProperty<bool>(isOn);
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            Toggled.Reset();
        }

        private void OnToggleClicked(bool isOn)
        {
            // Changes made before InitState creates Toggled are ignored. This also absorbs the
            // onValueChanged event that the isOn assignment in the first InitState call can raise.
            if (Toggled == null)
                return;
            Toggled.Value = isOn;
        }
    }
}
