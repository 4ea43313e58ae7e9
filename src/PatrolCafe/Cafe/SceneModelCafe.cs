/*
 * Drives the cafe scene. Zenject calls Tick every frame and LateTick after it, and each one passes
 * the call on to the same eleven subsystems in one fixed order. Start begins a new day through the
 * days model. Input is updated first, so every later subsystem sees this frame's input. Moving a
 * call changes which systems see another's state from this frame and which see it from the last
 * frame.
 */
using PatrolCafe.Audio;
using PatrolCafe.Camera;
using PatrolCafe.Days;
using PatrolCafe.DynamicTutorial;
using PatrolCafe.Input;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Quests;
using PatrolCafe.Ui;
using Zenject;

namespace PatrolCafe.Cafe
{
    public class SceneModelCafe : ISceneModel, ITickable, ILateTickable
    {
        /// <summary>
        /// Every dependency arrives through the constructor from Zenject and is only stored; none
        /// is created or disposed here.
        /// </summary>
        private readonly Progress _progress;
        private readonly WindowsContainer _windowsContainer;
        private readonly CamerasContainer _camerasContainer;
        private readonly CafeGame _cafeGame;
        private readonly InputModel _input;
        private readonly QuestsModel _questsmodel;
        private readonly DaysModel _daysModel;
        private readonly PlaylistController _playlistController;
        private readonly DynamicTutorialsContainer _dynamicTutorialsContainer;
        private readonly IPurchaseLauncher _purchaseLauncher;
        private readonly BackAndroidHandlerApplication _backAndroidHandler;
        
        public SceneModelCafe(Progress progress,
                              WindowsContainer windowsContainer,
                              CamerasContainer camerasContainer,
                              CafeGame cafeGame,
                              InputModel input,
                              QuestsModel questsmodel,
                              DaysModel daysModel,
                              PlaylistController playlistController,
                              DynamicTutorialsContainer dynamicTutorialsContainer,
                              IPurchaseLauncher purchaseLauncher,
                              BackAndroidHandlerApplication backAndroidHandler)
        {
            _progress = progress;
            _windowsContainer = windowsContainer;
            _camerasContainer = camerasContainer;
            _cafeGame = cafeGame;
            _input = input;
            _questsmodel = questsmodel;
            _daysModel = daysModel;
            _playlistController = playlistController;
            _purchaseLauncher = purchaseLauncher;
            _dynamicTutorialsContainer = dynamicTutorialsContainer;
            _backAndroidHandler = backAndroidHandler;
        }

        /// <summary>
        /// Begins a new day. This is kept apart from Tick, so the day starts once rather than every
        /// frame.
        /// </summary>
        public void Start()
        {
            _daysModel.StartNewDay();
        }
        
        /// <summary>
        /// A subsystem that reads another's state here sees this frame's value only when it is
        /// listed after that subsystem.
        /// </summary>
        public void Tick()
        {
           _input.Update();
           _camerasContainer.Update();
           _cafeGame.Update();
           _questsmodel.Update();
           _daysModel.Update();
           _dynamicTutorialsContainer.Update();
           _windowsContainer.Update();
           _purchaseLauncher.Update();
           _progress.Update();
           _playlistController.Update();
           _backAndroidHandler.Update();
        }

        /// <summary>
        /// LateTick uses the same order as Tick, and every subsystem's LateUpdate runs after all of
        /// the Update calls in the frame.
        /// </summary>
        public void LateTick()
        {
            _input.LateUpdate();
            _camerasContainer.LateUpdate();
            _cafeGame.LateUpdate();
            _questsmodel.LateUpdate();
            _daysModel.LateUpdate();
            _dynamicTutorialsContainer.LateUpdate();
            _windowsContainer.LateUpdate();
            _purchaseLauncher.LateUpdate();
            _progress.LateUpdate();
            _playlistController.LateUpdate();
            _backAndroidHandler.LateUpdate();
        }
    }
}
