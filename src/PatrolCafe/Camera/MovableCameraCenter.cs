/*
 * Component that exposes a scene Transform's world position as a camera centre point.
 */
using UnityEngine;

namespace PatrolCafe.Camera
{
  public class MovableCameraCenter : MonoBehaviour
  {
    [SerializeField]
    private Transform _centerPos;
    public Vector3 CentrePosition
    {
      get { return _centerPos.position; }
    }
  }
}
