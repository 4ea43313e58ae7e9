/*
 * Fills a Text component from a localized string, putting a caller value in place of each {p}
 * marker, and can append further localized strings. The last value is kept so that UpdateText can
 * rebuild the text with the default key.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace UnityUi.Localization
{
    [RequireComponent(typeof(Text))]
    public class UiTextCodeLocalizer : MonoBehaviour
    {
        [SerializeField] private string _localizedKey;
        [SerializeField] private List<string> _appendStaticKeys;

        private Text _text;

        private Text Text => _text ?? (_text = GetComponent<Text>());
        private string _value;
        
        public virtual void Localize(string value)
        {
            Localize(_localizedKey, value);
        }
        public void LocalizeWithNewKey(string newLocalizedKey, string value)
        {
            Localize(newLocalizedKey, value);
        }

        public void LocalizeWithStaticAppend(string newLocalizedKey,string value,bool newLine=false)
        {
            Localize(newLocalizedKey, value);
            StringBuilder builder = new StringBuilder(Text.text);
            // Each static key is appended in list order, after a space, or after a line break when
            // newLine is true.
            foreach (var appendStaticKey in _appendStaticKeys)
            {
                var appendix = Localization.Get(appendStaticKey);
                builder.AppendFormat(newLine? "\n{0}":" {0}", appendix);
            }

            Text.text=builder.ToString();
        }
        
        public void UpdateText()
        {
            Localize(_value);
        }

        /// <summary>
        /// Example: a localized "Score: {p}" with value "12" becomes "Score: 12".
        /// </summary>
        private void Localize(string localizedKey, string value)
        {
            _value = value;
            Text.text = Localization.Get(localizedKey);
            Text.text = Text.text.Replace("{p}", value);
        }
    }
}
