/*
 * One magic item slot in the story book. Owned items show the check mark and a white tint, while
 * missing items get the disabled color and no mark. Type lets a caller match slots to items.
 */
using PatrolCafe.Cafe.Items;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class StoryBookMagicItemView : MonoBehaviour
    {
        [SerializeField]
        private Items _type;

        [SerializeField]
        private Image _itemImage;

        [SerializeField]
        private Color _disabledColor;

        [SerializeField]
        private GameObject _itemChecker;

        public Items Type => _type;

        public void Initialize(bool hasItem)
        {
            _itemChecker.SetActive(hasItem);
            _itemImage.color = hasItem ? Color.white : _disabledColor;
        }
    }
}
