/*
 * One debug row: a label showing a recipe name and a dropdown of recipes, whose current choice is
 * read back through SelectedOption.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui.DebugWindow
{
    public class DebugRecipeSelectView : MonoBehaviour
    {
        [SerializeField] private Text _textRecipe;
        [SerializeField] private Dropdown _dropdown;

        public string SelectedOption
        {
            // Uses the dropdown's current index, so the value is either the user's pick or the
            // last match set by SetTextRecipe.
            get { return _dropdown.options != null && _dropdown.options.Any() ? _dropdown.options[_dropdown.value].text : null; }
        }

        public void SetTextRecipe(string textRecipe)
        {
            _textRecipe.text = textRecipe;

            if (_dropdown.options != null)
            {
                var optionData = _dropdown.options.FirstOrDefault(o => o.text == textRecipe);

                // If no option's text equals the name, the dropdown keeps its previous selection
                // while the label still changes.
                if (optionData != null)
                {
                    _dropdown.value = _dropdown.options.IndexOf(optionData);
                }
            }
        }

        public void SetOptions(IEnumerable<string> options)
        {
            // Replaces the whole option list with one entry per string, in input order.
            _dropdown.options = options.Select(r => new Dropdown.OptionData(r.ToString())).ToList();
        }
    }
}
