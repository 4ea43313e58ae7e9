/*
 * Zenject factory that turns a camera controller into an IMovableCamera, resolved through
 * container bindings.
 */
using Zenject;

namespace PatrolCafe.Camera
{
  public class MovableCameraFactory : Factory<ICameraController, IMovableCamera>
  {

  }
}
