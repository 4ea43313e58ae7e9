/*
 * Base Unity view for windows. Awake picks the opener and closer, using components on the same
 * GameObject when present, and hooks every non-null close button. Open, Close, IsOpened and
 * IsClosed go straight to the opener and closer. DoUpdate and DoLateUpdate tick both each frame,
 * and DoUpdate clears the close-click flag afterwards. Subclasses that override Awake must call
 * base.Awake, or the opener and closer stay null.
 */
using System;
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public abstract class BaseWindowView : BaseViewMonoBehaviourWithProperties, IWindowView
    {
        [SerializeField] 
        private Button[] _closeButtons;

        private IWindowOpener _opener;
        private IWindowCloser _closer;
        
        protected Button[] CloseButtons => _closeButtons;
        
        public bool IsCloseButtonClicked { get; private set; }
        public bool IsOpened => _opener.IsOpened;
        public bool IsClosed => _closer.IsClosed;

        public void Open()
        {
            _opener.Open();
        }

        public void Close()
        {
            _closer.Close();
        }

        public void BlockCloseButtons()
        {
            foreach (var closeButton in _closeButtons)
            {
                closeButton.interactable = false;
            }
        }

        protected virtual void Awake()
        {
            InitOpenerCloser();
            InitCloseButtons();
        }

        public override void DoUpdate()
        {
            _opener.DoUpdate();
            _closer.DoUpdate();
            IsCloseButtonClicked = false;
        }
        
        public override void DoLateUpdate()
        {
            _opener.DoLateUpdate();
            _closer.DoLateUpdate();
        }
        
        public void Destroy()
        {
            // Destroys the whole window GameObject, not just this component.
            UnityEngine.Object.Destroy(gameObject);
        }
        
        public void SetParent(Transform parentTransform)
        {
            transform.SetParent(parentTransform);
        }
        
        private void InitOpenerCloser()
        {
            // When GetComponent returns null the immediate versions are used, so such a window can
            // go from opening to closed within one frame.
            _opener = GetComponent<IWindowOpener>() ?? new ImmediateWindowOpener();
            _closer = GetComponent<IWindowCloser>() ?? new ImmediateWindowCloser();
        }

        private void InitCloseButtons()
        {
            for (int i = 0; i < _closeButtons.Length; i++)
            {
                var closeButton = _closeButtons[i];
                // A null entry is logged with its index and the window name, then skipped.
                if (closeButton == null)
                {
                    Debug.LogWarningFormat("Button at CloseButtons[{0}] is null at {1}", i, name);
                    continue;
                }

                closeButton.onClick.AddListener(OnCloseButtonClick);
            }
        }

        private void OnCloseButtonClick()
        {
            IsCloseButtonClicked = true;
        }
    }
}
