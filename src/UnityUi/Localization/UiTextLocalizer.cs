using UnityEngine;
using UnityEngine.UI;

namespace UnityUi.Localization
{
    public class UiTextLocalizer : MonoBehaviour
    {
        [SerializeField] private bool _append;
        [SerializeField] private string _localizedKey;

        public string Key => _localizedKey;

        private Text _text;

        private void Awake()
        {
            _text = GetComponent<Text>();
        }

        void OnEnable()
        {
            UpdateText();
        }

        public void UpdateText()
        {
            // UpdateText may be called from outside before Awake has cached the component.
            if (_text == null)
            {
                _text = GetComponent<Text>();
            }

            // With _append set, each call adds another copy, so the text grows on every enable.
            _text.text = _append ? 
                _text.text + " " + Localization.Get(_localizedKey.Trim()) :
                _text.text = Localization.Get(_localizedKey.Trim());
        }
    }
}
