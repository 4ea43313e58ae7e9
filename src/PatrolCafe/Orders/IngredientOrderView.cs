/*
 * IngredientOrderContainer carries an icon, a count and two flags by value, and
 * IngredientOrderView applies them to its image, count label and label colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Orders
{
    public struct IngredientOrderContainer
    {
        private readonly Sprite _icon;
        private readonly int _count;
        private readonly bool _isIconNormal;
        private readonly bool _isMagic;

        public IngredientOrderContainer(Sprite icon, int count, bool isIconNormal, bool isMagic)
        {
            _icon = icon;
            _count = count;
            _isIconNormal = isIconNormal;
            _isMagic = isMagic;
        }

        public Sprite Icon => _icon;
        public int Count => _count;
        public bool IsIconNormal => _isIconNormal;

        public bool IsMagic => _isMagic;
    }

    public class IngredientOrderView : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _count;
        [SerializeField] private GameObject _countObj;

        [SerializeField] private Color _defaultMagicColor;
        [SerializeField] private Color _warningMagicColor;
        
        public void Init(IngredientOrderContainer container)
        {
            _icon.sprite = container.Icon;

            const int normalIngredientCounter = 1;
            // The count label shows for a normal ingredient only when the count is above 1, and
            // for a magic ingredient whenever it is above 0.
            var counterForShow = container.IsMagic ? 0 : normalIngredientCounter;
            _countObj.SetActive(container.Count > counterForShow);

            _count.text = container.Count.ToString();

            // The warning colour is used only for a magic ingredient whose icon is not normal.
            // Every other case, normal ingredients included, gets the default colour.
            var showWarningColor = container.IsMagic && !container.IsIconNormal;
            _count.color = showWarningColor ? _warningMagicColor : _defaultMagicColor;
        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }
    }
}
