/*
 * Builds one camera model and controller per scene view, attaches a movable-camera helper to the
 * Cafe camera when one exists, and switches every model off. The owner then ticks all controllers
 * each frame and picks the active camera by type; each switch deactivates the previous model
 * before activating the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRARITEC.MVC;

namespace PatrolCafe.Camera
{
  public class CamerasContainer : IModel
  {
    private readonly List<ICameraController> _cameras;
    private CameraModel _activeModel;

    private readonly IMovableCamera _movableCamera;

    public CamerasContainer(List<CameraView> cameraViews, CameraControllerFactory factoryControllers, 
                            CameraModelFactory cameraModelFactory, MovableCameraFactory movableCameraFactory)
    {
      _cameras = new List<ICameraController>();
      foreach (var cameraView in cameraViews)
      {
        var cameraModel = cameraModelFactory.Create();
        var controller = factoryControllers.Create(cameraModel, cameraView);
        _cameras.Add(controller);
      }

      // The movable helper is created only if a Cafe view was supplied; otherwise MovableCamera
      // stays null.
      var cafeCameraController = GetCameraControllerOfType(CameraTypes.Cafe);
      if (cafeCameraController != null)
      {
        _movableCamera = movableCameraFactory.Create(cafeCameraController);
      }

      // Every model is told to deactivate before any camera is chosen.
      DisableAllCameras();
    }

    public ICameraController GetCameraControllerOfType(CameraTypes cameraType)
    {
      // SingleOrDefault returns null when no controller has the type and throws
      // InvalidOperationException if two do, so each type should appear on at most one view.
      return _cameras.SingleOrDefault(c => c.Type == cameraType);
    }
    public CameraModel GetCameraModelOfType(CameraTypes cameraType)
    {
      var cameraController = GetCameraControllerOfType(cameraType);
      return cameraController != null ? cameraController.CameraModel : null;
    }
    public IMovableCamera MovableCamera
    {
      get { return _movableCamera; }
    }

    public CameraModel ActiveCameraModel
    {
      get { return _activeModel; }
      set
      {
        // Deactivating the previous model first keeps at most one model active, which the
        // SingleOrDefault in ActiveCameraController needs in order not to throw.
        if (_activeModel != null)
        {
          _activeModel.SetActive(false);
        }

        _activeModel = value;
        _activeModel.SetActive(true);
      }
    }

    public ICameraController ActiveCameraController
    {
      get { return _cameras.SingleOrDefault(c => c.CameraModel.IsActive); }
    }

    public void Update()
    {
      foreach (var camera in _cameras)
      {
        camera.Update();
      }
    }
    public void LateUpdate()
    {
      foreach (var camera in _cameras)
      {
        camera.LateUpdate();
      }
    }

    public void SetActiveCameraOfType(CameraTypes type)
    {
      // None is rejected with a logged error, and the active camera is left unchanged.
      if (type == CameraTypes.None)
      {
        Debug.LogError("Can't set active camera of type 'None'");
        return;
      }
      ActiveCameraModel = GetCameraModelOfType(type);
    }

    private void DisableAllCameras()
    {
      foreach (var cameraController in _cameras)
      {
        cameraController.CameraModel.SetActive(false);
      }
    }
  }
}
