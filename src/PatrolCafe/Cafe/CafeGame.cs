/*
 * Updates the cafe, the machines and the kitchen each frame, and switches between the cafe and
 * kitchen environments behind a black fader. An order from the cafe is handed to the kitchen and
 * starts a switch to the kitchen. A kitchen with no order, or with its order given to the guest,
 * starts a switch back to the cafe. While a fader exists, no new switch starts.
 */
using System;
using DRARITEC.MVC;
using PatrolCafe.Environment;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Orders;
using PatrolCafe.Ui;
namespace PatrolCafe.Cafe
{
    public class CafeGame : IModel //инициализация игры основных разделов 
    {
        private readonly ICafeModel _cafe;
        private readonly IKitchenModel _kitchen;
        private readonly EnvironmentContainer _environmentContainer;
        private readonly MachinesContainer _machinesContainer;
        private readonly FaderWindowSpawner _faderSpawner;
        
        private readonly IMachineModel _activeMachine;

        private IWindowModel _blackFader;
        private Environments _targetEnvironment;
        
        /// <summary>
        /// Frames counted with the fader open after the switch; -1 means the environment has not
        /// been switched yet.
        /// </summary>
        private int _blackFaderOpenedFramesCount;
        /// <summary>
        /// Number of frames the fader stays open after switching before it is closed.
        /// </summary>
        private int BlackFaderOpenedFramesCountMax = 1;

        public CafeGame(ICafeModel cafe,
            IKitchenModel kitchen,
            EnvironmentContainer environmentContainer,
            MachinesContainer machinesContainer,
            FaderWindowSpawner faderSpawner)
        {
            _cafe = cafe;
            _kitchen = kitchen;
            _environmentContainer = environmentContainer;
            _machinesContainer = machinesContainer;
            _faderSpawner = faderSpawner;
            
            // The first environment is set directly, without a fader.
            _environmentContainer.SetActiveEnvironment(Environments.Cafe);
        }

        public void Update()
        {
            _cafe.Update();
            _machinesContainer.Update();
            _kitchen.Update();
            
            _environmentContainer.CheckSoundToggling();
            // Fader bookkeeping runs before the environment checks, so a fader that reports Closed
            // this frame is cleared and a new switch can start in the same update.
            CheckBlackFader();
            HandleEnvironmentChanges();
        }

        public void LateUpdate()
        {
            _cafe.LateUpdate();
            _machinesContainer.LateUpdate();
            _kitchen.LateUpdate();
        }
        private void HandleEnvironmentChanges()
        {
            switch (_environmentContainer.ActiveEnvironmentType)
            {
                case Environments.None:
                    break;
                case Environments.Cafe:
                    HandleCafe();
                    break;
                case Environments.Kitchen:
                    HandleKitchen();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void HandleCafe()
        {
            if (_blackFader != null)
            {
                return;
            }
            if (_cafe.Order != null)
            {
                // The same order reference is handed to the kitchen before the switch is
                // requested.
                _kitchen.Order = _cafe.Order;
                ChangeEnvironment(Environments.Kitchen);
            }
        }

        private void HandleKitchen()
        {
            if (_blackFader != null) return;
            if (_kitchen.Order == null)
            {
                // A kitchen left with no order pauses the cafe's order and sends play back to the
                // cafe.
                _cafe.PauseOrder();
                ChangeEnvironment(Environments.Cafe);
                return;
            }

            if (_kitchen.Order.State == OrderProgressState.GivenToGuest)
            {
                ChangeEnvironment(Environments.Cafe);
            }
        }

        private void CheckBlackFader()
        {
            if (_blackFader == null)
            {
                return;
            }
            if (_blackFader.State == WindowStates.Opened )
            {
                if (_blackFaderOpenedFramesCount >= 0)
                {
                    if (_blackFaderOpenedFramesCount < BlackFaderOpenedFramesCountMax)
                    {
                        _blackFaderOpenedFramesCount++;
                    }
                    else
                    {
                        _blackFader.Close();
                    }
                }

                // Trace with the maximum at 1: on the first opened frame the count is -1, so only
                // this switch runs and sets it to 0; the next frame raises it to 1; on the frame
                // after that it equals the maximum and Close is called.
                if (_environmentContainer.ActiveEnvironmentType != _targetEnvironment)
                {
                    _environmentContainer.SetActiveEnvironment(_targetEnvironment);
                    _blackFaderOpenedFramesCount = 0;
                }
            }
            // The reference is kept until the window reports Closed; that is what holds off
            // HandleCafe and HandleKitchen in the meantime.
            if (_blackFader.State == WindowStates.Closed)
            {
                _blackFader = null;
            }
        }

        private void ChangeEnvironment(Environments environment)
        {
            _targetEnvironment = environment;
            _blackFader = _faderSpawner.CreateFader();
            // -1 holds off the close countdown until CheckBlackFader has switched the environment.
            _blackFaderOpenedFramesCount = -1;
        }
    }
}
