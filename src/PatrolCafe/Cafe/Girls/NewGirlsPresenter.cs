using System.Collections.Generic;
using PatrolCafe.Config;
using PatrolCafe.Ui;

namespace PatrolCafe.Cafe.Girls
{
    /// <summary>
    /// Opens the new-girl window for girls whose first-show settings ask for it, one window at a
    /// time and only while the cafe is active; requests made meanwhile wait in a queue.
    /// </summary>
    public class NewGirlsPresenter
    {
        private readonly WindowsSpawner _windowsSpawner;
        private readonly ConfigGirls _configGirls;
        private readonly Queue<Girls> _waitingGirls = new Queue<Girls>();

        private NewGirlWindowController _window;

        public NewGirlsPresenter(WindowsSpawner windowsSpawner, ConfigGirls configGirls)
        {
            _windowsSpawner = windowsSpawner;
            _configGirls = configGirls;
        }

        public bool IsActive { private get; set; }

        private bool CanShow => IsActive && _window == null;

        /// <summary>
        /// Returns the opened window's model, or null when the girl is not to be shown or her
        /// window has to wait (cafe inactive or another new-girl window open).
        /// </summary>
        public NewGirlWindowModel ShowNewGirl(Girls girl)
        {
            if (!_configGirls.GetFirstShowSettings(girl).Show)
                return null;

            if (!CanShow)
            {
                _waitingGirls.Enqueue(girl);
                return null;
            }

            return Show(girl);
        }

        public void Update()
        {
            if (_waitingGirls.Count == 0 || !CanShow)
                return;

            Show(_waitingGirls.Dequeue());
        }

        public void LateUpdate()
        {
            if (_window != null && _window.IsClosed)
                _window = null;
        }

        private NewGirlWindowModel Show(Girls girl)
        {
            _window = _windowsSpawner.CreateWithData<NewGirlWindowController, NewGirlWindowData>(new NewGirlWindowData(girl));
            return _window.Model;
        }
    }
}
