/*
 * Drives the logo scene. Start asks the model to play the video, and Tick and LateTick run the
 * controller's update phases. Once the video has ended and no scene load is in progress, it spawns
 * a loading window and targets the Cafe scene.
 */
namespace PatrolCafe.LogoScene {
  using UnityEngine;

  using Assets.Scripts.Ui;
  using PatrolCafe.Scenes;
  using PatrolCafe.Ui;
  using Zenject;

  public class SceneModelLogo : ISceneModel, ITickable, ILateTickable {
    private readonly LogoController _logoController;
    private readonly WindowsSpawner _windowsSpawner;
    private readonly IScenesModel _scenesModel;
    private LoadingWindowController _loadingWindowController;

    public SceneModelLogo( IScenesModel scenesModel, LogoController logoController, WindowsSpawner windowsSpawner ) {
      this._logoController = logoController;
      this._scenesModel = scenesModel;
      this._windowsSpawner = windowsSpawner;
    }

    public void Start() {
      this._logoController.Model.StartVideo();
    }

    public void Tick() {
      this._logoController.Update();
      this.HandleTickChanges();
    }

    public void LateTick() {
      this._logoController.LateUpdate();
    }
    
    private void HandleTickChanges() {
      // IsVideoEnd is copied in LateTick, so the end is seen on the following Tick; the IsLoading
      // test keeps a new loading window from being spawned while a load is reported.
      if ( this._logoController.Model.IsVideoEnd && !this._scenesModel.IsLoading ) {
        this.MoveNextScene();
      }
    }
    
    private void MoveNextScene() {
       this._loadingWindowController = this._windowsSpawner.Create<LoadingWindowController>();
       this._loadingWindowController.SubscribeProgressBar();
       
       this._scenesModel.SceneNameTarget = "Cafe";
    }
  }
}
