/*
 * Exposes the progress bar image's fill amount as LoadingProgress, which reads and writes it
 * directly.
 */
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Ui
{
    public class LoadingWindowView : BaseWindowView
    {
        [SerializeField]
        private Image _progressBarImage;

        public float LoadingProgress
        {
            get => _progressBarImage.fillAmount;
            set => _progressBarImage.fillAmount = value;
        }

        protected override void Awake()
        {
            base.Awake();
            // Resets the fill to zero so the bar starts empty before the first progress value is
            // written.
            _progressBarImage.fillAmount = 0;
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            if (_progressBarImage.fillAmount != LoadingProgress)
            {
                _progressBarImage.fillAmount = LoadingProgress;
            }
        }
    }
}
