/*
 * Fills one story note with its day number, text and an optional item image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class StoryNotesView : MonoBehaviour
    {
        [SerializeField] private Text _dayText;
        [SerializeField] private Text _notesText;
        [SerializeField] private GameObject _itemGameObject;
        [SerializeField] private Image _itemImage;

        public void Init(int day, string text, Sprite itemSprite)
        {
            // The stored day is zero-based; day 0 is shown as 1.
            _dayText.text = (day + 1).ToString();
            _notesText.text = text;
            // A null sprite hides the item image object entirely.
            if (itemSprite != null)
            {
                _itemGameObject.SetActive(true);
                _itemImage.sprite = itemSprite;
            }
            else
            {
                _itemGameObject.SetActive(false);
            }
        }
    }
}
