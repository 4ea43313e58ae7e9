/*
 * Writes the localized string for the key into a Text component each time the object is enabled.
 * When appending, it adds that string after the authored text instead of replacing it.
 */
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
        private string _baseText;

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
            // This also covers calls made before Awake has run.
            if (_text == null)
            {
                _text = GetComponent<Text>();
            }

            // The text is captured on the first update, before any localized text is written.
            if (_baseText == null)
            {
                _baseText = _text.text;
            }

            // With _append set, the localized string is added to the original text once.
            _text.text = _append ? 
                _baseText + " " + Localization.Get(_localizedKey.Trim()) :
                _text.text = Localization.Get(_localizedKey.Trim());
        }
    }
}
