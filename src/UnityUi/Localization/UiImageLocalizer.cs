/*
 * At Start, sets the Image sprite to the listed sprite whose name equals the localized value of
 * the key. First throws when no sprite name matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UnityUi.Localization
{
    public class UiImageLocalizer : MonoBehaviour
    {
        [SerializeField] private string _key;

        private Image _image;

        [SerializeField] private List<Sprite> _sprites;

        private void Start()
        {
            _image = GetComponent<Image>();
            _image.sprite = _sprites.First(s => s.name == Localization.Get(_key));
        }
    }
}
