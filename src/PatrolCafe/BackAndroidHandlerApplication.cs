/*
 * Handles the Android back action at application level by asking the player to confirm exit.
 * HandleBackAndroid opens a localized message window and reports the action as handled. Update
 * then polls that window and, once it closes, quits unless the window was cancelled.
 */
using System;
using PatrolCafe.Input;
using PatrolCafe.Ui;
using UnityEngine;
using UnityUi.Localization;
using DRARITEC.MVC;

namespace PatrolCafe
{
    public class BackAndroidHandlerApplication : IModel, IBackAndroidHandler
    {
        private const string MessageKey = "ANDROID_EXIT_MESSAGE";
        private readonly WindowsSpawner _windowsSpawner;
        private MessageWindowModel _messageWindow;

        public BackAndroidHandlerApplication(WindowsSpawner windowsSpawner) 
        {
            _windowsSpawner = windowsSpawner;
        }

        public void Update()
        {
            CheckMessageWindow();
        }

        public void LateUpdate()
        {
        }

        private void CheckMessageWindow()
        {
            // Nothing happens until a window exists and reports Closed.
            if (_messageWindow == null || _messageWindow.State != WindowStates.Closed)
            {
                return;
            }
            if (_messageWindow.Cancelled)
            {
                _messageWindow = null;
                return;
            }
            // The reference is dropped before quitting, so the closed window is handled once.
            _messageWindow = null;
            Application.Quit();
        }

        public BackAndroidHandlers Type { get { return BackAndroidHandlers.Application; } }
        public bool HandleBackAndroid()
        {
            CreateMessageWindow();
            return true;
        }

        private void CreateMessageWindow()
        {
            var message = new MessageWindowData(String.Empty, Localization.Get(MessageKey),true);
            _messageWindow = _windowsSpawner.CreateWithData<MessageWindowController, MessageWindowData>(message, WindowRoots.Settings).Model;
        }
    }
}
