/*
 * A back-button click sets a flag and DoUpdate clears it. A click is therefore visible from when
 * it happens until the next update.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class KitchenBackWindowView : BaseWindowView
    {
        [SerializeField]
        private Button _buttonBack;

        public bool IsButtonBackClicked { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            _buttonBack.onClick.AddListener(() => { IsButtonBackClicked = true; });
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            // Resets the flag each update so one click is reported only once.
            IsButtonBackClicked = false;
        }
        
    }
}
