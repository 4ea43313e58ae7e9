/*
 * A button bound to one girl whose click sets IsClicked until the next DoUpdate. RequireComponent
 * guarantees a Button on the same GameObject, and Awake attaches the listener to that Button.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    [RequireComponent(typeof(Button))]
    public class MagicButton : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Button _button;
        [SerializeField]
        private Girls _girl;

        public bool IsClicked { get; private set; }
        public Girls Girl => _girl;
        public Button Button => _button;

        public override void DoUpdate()
        {
            base.DoUpdate();
            // Clearing here limits a click to the window between the click and the next update.
            IsClicked = false;
        }

        private void OnButtonClicked()
        {
            IsClicked = true;
        }

        private void Awake()
        {
            var button = GetComponent<Button>();
            button.onClick.AddListener(OnButtonClicked);
        }
    }
}
