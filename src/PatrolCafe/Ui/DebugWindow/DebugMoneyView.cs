/*
 * Turns the debug money buttons into per-frame values. A click sets AddCount to 10, 100 or 1000,
 * or raises the zero flag. DoUpdate clears both, so readers must poll them before the next
 * DoUpdate.
 */
using PatrolCafe.PlayerProgress;
using UnityEngine;
using UnityEngine.UI;
using DRARITEC.MVC;

namespace PatrolCafe.Ui.DebugWindow
{
    public class DebugMoneyView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Button _buttonZero;
        [SerializeField]
        private Button _button10;
        [SerializeField]
        private Button _button100;
        [SerializeField]
        private Button _button1000;

        public int AddCount { get; private set; }
        public bool IsButtonZeroClicked { get; private set; }

        private void Awake()
        {
            _buttonZero.onClick.AddListener(() => { IsButtonZeroClicked = true; });
            // Clicks between two resets overwrite each other: 10 then 1000 leaves 1000, not 1010.
            _button10.onClick.AddListener(() => { AddCount = 10; });
            _button100.onClick.AddListener(() => { AddCount = 100; });
            _button1000.onClick.AddListener(() => { AddCount = 1000; });
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            
            AddCount = 0;
            IsButtonZeroClicked = false;
        }
    }
}
