/*
 * Keeps a window's lifecycle state, starting at StartingToOpen, along with the flags that say
 * whether back or a scene change may close the window. Subclasses supply the back flags and may
 * react to closing in OnClosed.
 */
using DRARITEC.MVC;
using PatrolCafe.Audio;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public abstract class BaseWindowModel : BaseModelWithProperties, IWindowModel
    {
        private WindowStates _state = WindowStates.StartingToOpen;

        protected BaseWindowModel()
        {
            // Closing on scene change is allowed unless a subclass or caller clears it.
            CanBeClosedWithSceneChanging = true;
        }
        
        public abstract bool CanBeClosedWithBack { get; }
        public abstract bool IsClosingWithBackBlocked { get; }
        public bool CanBeClosedWithSceneChanging { get; set; }

        /// <summary>
        /// The state only moves forward. A lower value is logged and ignored, and OnClosed runs
        /// once, when the state first becomes Closed.
        /// </summary>
        public WindowStates State
        {
            get => _state;
            set
            {
                if (value < _state)
                {
                    Debug.LogErrorFormat("Can't set state as '{0}' it's already '{1}'", value, _state);
                    return;
                }
                var previous = _state;
                _state = value;

                if (_state == WindowStates.Closed && previous != WindowStates.Closed)
                {
                    OnClosed();
                }
            }
        }

        public void Close()
        {
            // The guard keeps repeat calls quiet. Once the state is past StartingToClose,
            // assigning it would be a backward move that the setter logs as an error.
            if (State < WindowStates.StartingToClose)
            {
                State = WindowStates.StartingToClose;
            }
        }

        protected virtual void OnClosed()
        {
        }
    }
}
