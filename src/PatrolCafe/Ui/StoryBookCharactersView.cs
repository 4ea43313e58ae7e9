/*
 * One character tab in the story book. Initialize sets whether the tab can be clicked, which
 * sprite the character shows and whether the completion mark appears. SetSelected shows the tab
 * highlight and the item group. A click raises IsButtonClick until the next DoUpdate clears it.
 */
using DRARITEC.MVC;
using PatrolCafe.Config.Quests;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class StoryBookCharactersView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private StorylineIds _type;

        [SerializeField]
        private Image _tab;

        [SerializeField]
        private Image _characterImage;

        [SerializeField]
        private Sprite _characterSprite;

        [SerializeField]
        private Sprite _disableSprite;

        [SerializeField]
        private GameObject _characterChecker;

        [SerializeField]
        private GameObject _characterItems;

        [SerializeField]
        private Button _tabButton;

        public StorylineIds Type => _type;

        public bool IsButtonClick { get; private set; }

        private void Awake()
        {
            _tabButton.onClick.AddListener(OnTabClick);
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            IsButtonClick = false;
        }

        public void Initialize(bool isUnlocked, bool isComplete)
        {
            // The Main storyline is treated as unlocked whatever the caller passes.
            if (_type == StorylineIds.Main)
            {
                isUnlocked = true;
            }

            _tabButton.interactable = isUnlocked;
            // Example: a locked tab gets the disabled sprite and a non-interactable button, but it
            // still shows the completion mark when isComplete is true.
            _characterImage.sprite = isUnlocked ? _characterSprite : _disableSprite;
            _characterChecker.SetActive(isComplete);
        }

        public void SetSelected(bool isSelected)
        {
            _tab.enabled = isSelected;
            _characterItems.SetActive(isSelected);
        }

        private void OnTabClick()
        {
            IsButtonClick = true;
        }
    }
}
