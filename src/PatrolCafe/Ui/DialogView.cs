/*
 * Single dialog bubble that shows a speaker sprite and a text; Init fills both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class DialogView : MonoBehaviour
    {
        [SerializeField] private Image _image;
        [SerializeField] private Text _text;

        public void Init(Sprite sprite, string text)
        {
            _image.sprite = sprite;
            _text.text = text;
        }
    }
}
