/*
 * Dialog window view that stacks speech bubbles under a root, keeps only the newest few, and
 * reports Next clicks as a flag cleared on each DoUpdate. Each added phrase picks a left or right
 * bubble prefab, localizes its key, optionally fills format placeholders from a data provider, and
 * gets a speaker sprite. Both providers must be set before the first AddDialogSetting, since it
 * calls into them.
 */
using System.Collections.Generic;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using UnityUi.Localization;
using DRARITEC.Generic.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class DialogWindowView : BaseWindowView
    {
        /// <summary>
        /// Fallback bubble limit, used when the serialized value is zero or negative.
        /// </summary>
        private const int MaxDialogCount = 2;

        [SerializeField] private Button _buttonNext;
        [SerializeField] private DialogView _prefabDialogLeft;
        [SerializeField] private DialogView _prefabDialogRight;
        [SerializeField] private RectTransform _root;
        [SerializeField] private Image _background;

        private IDialogSpriteProvider _dialogSpriteProvider;
        private LocalizationDataProvidersContainer _localizationDataProvidersContainer;
        private List<DialogView> _dialogViews;

        [SerializeField] private int _maxDialogCount = MaxDialogCount;

        /// <summary>
        /// Created on first use, so bubbles can be added without any separate initialization step.
        /// </summary>
        private List<DialogView> DialogViews => _dialogViews ?? (_dialogViews = new List<DialogView>());
        private int MaxCount => _maxDialogCount > 0 ? _maxDialogCount : MaxDialogCount;

        public bool IsButtonNextClicked { get; private set; }
        /// <summary>
        /// When click-through is allowed, the background stops catching raycasts, so clicks reach
        /// the UI behind the window.
        /// </summary>
        public bool CanClickThrough { set => _background.raycastTarget = !value;}

        protected override void Awake()
        {
            base.Awake();

            _buttonNext.onClick.AddListener(() => IsButtonNextClicked = true);
        }

        public void SetDialogSpriteProvider(IDialogSpriteProvider dialogSpriteProvider)
        {
            _dialogSpriteProvider = dialogSpriteProvider;
        }

        public void SetDialogDataProvider(LocalizationDataProvidersContainer localizationDataProvidersContainer)
        {
            _localizationDataProvidersContainer = localizationDataProvidersContainer;
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            IsButtonNextClicked = false;
        }

        public void AddDialogSetting(DialogSetting dialogSetting)
        {
            var prefab = dialogSetting.IsLeft ? _prefabDialogLeft : _prefabDialogRight;

            var dialogView = Instantiate(prefab, _root);
            DialogViews.Add(dialogView);

            var localizationText = Localization.Get(dialogSetting.LocalizationKey);

            // Formatting is skipped when no provider type is set or the localized text is empty,
            // so such text is shown as it is, braces included.
            if (dialogSetting.DialogProviderType != DialogProviderTypes.None &&
                localizationText.IsNotEmpty())
            {
                // The provider's data fills the localized text's format placeholders, such as a
                // "{0}".
                localizationText = string.Format(localizationText,
                    _localizationDataProvidersContainer.GetLocalizationData(dialogSetting.DialogProviderType));
            }

            var sprite = _dialogSpriteProvider.GetSprite(dialogSetting.DialogSpriteType);
            dialogView.Init(sprite, localizationText);
            ClampDialogViews();
        }

        /// <summary>
        /// Removes at most one bubble per call, which is enough because each AddDialogSetting adds
        /// only one. With a limit of 2, the third bubble destroys the first.
        /// </summary>
        private void ClampDialogViews()
        {
            if (DialogViews.Count <= MaxCount)
            {
                return;
            }

            // Index 0 is the oldest bubble because new ones are appended.
            var dialogView = DialogViews[0];
            DialogViews.RemoveAt(0);
            Destroy(dialogView.gameObject);
        }
    }
}
