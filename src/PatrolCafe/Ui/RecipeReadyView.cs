/*
 * One recipe slot in the order panel. A base image and a fill image share the recipe icon, and the
 * fill amount animates toward the given progress. Full progress shows a check mark and hides the
 * icon button, and for magic recipes it also turns on the particle effects. Both buttons report
 * clicks through the same callback.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class RecipeReadyView : MonoBehaviour
    {
        private const float Eps = 0.000001f;

        [FormerlySerializedAs("Button")]
        [SerializeField]
        private Button _wideButton;

        [SerializeField]
        private Button _iconButton;

        [FormerlySerializedAs("BaseImage")]
        [SerializeField]
        private Image _baseImage;

        [FormerlySerializedAs("FillImage")]
        [SerializeField]
        private Image _fillImage;

        [SerializeField]
        private Image _checkMarkImage;

        [SerializeField]
        private ParticleSystem _backEffect;

        [SerializeField]
        private ParticleSystem _frontEffect;

        public bool IsMagic { get; set; }

        private void Awake()
        {
            _frontEffect.gameObject.SetActive(false);
            _backEffect.gameObject.SetActive(false);
        }

        private void Start()
        {
            _fillImage.fillAmount = 0;
        }

        public void SetActive(bool state)
        {
            gameObject.SetActive(state);
        }

        public void SetSpriteToImage(Sprite recipeIcon)
        {
            _baseImage.sprite = recipeIcon;
            _fillImage.sprite = recipeIcon;
        }

        public void FillProgress(float progress)
        {
            if (progress > 0)
            {
                // DOTween moves the fill from its current value to the new one over one second. A
                // progress of zero or less starts no tween and leaves the fill unchanged.
                DOTween.To(() => _fillImage.fillAmount, x => _fillImage.fillAmount = x, progress, 1f);
            }

            // Example: 0.9999995 counts as cooked, while 0.99999 does not.
            bool isCooked = progress > 1.0f - Eps; //NOTE: progress == 1.0f doesn't work in some cases
            RefreshStateIcons(isCooked);
        }

        public void SetOnClick(System.Action onClick)
        {
            // Each call adds another listener to both buttons; none are removed here.
            _wideButton.onClick.AddListener(() => onClick.Invoke());
            _iconButton.onClick.AddListener(() => onClick.Invoke());
        }

        private void RefreshStateIcons(bool isCooked)
        {
            _checkMarkImage.enabled = isCooked;
            _iconButton.gameObject.SetActive(!isCooked);

            // The effects are only switched on here, and only Awake switches them off.
            if (isCooked && IsMagic)
            {
                _frontEffect.gameObject.SetActive(true);
                _backEffect.gameObject.SetActive(true);
            }
        }
    }
}
