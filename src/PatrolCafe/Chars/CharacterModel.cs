/*
 * Holds one character's identity, movement state, waypoints and position; the controller reads the
 * state and writes position and completion back.
 */
using UnityEngine;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Chars
{
  public class CharacterModel : BaseModelWithProperties, IMoveableModel
  {
    public CharacterModel(Characters character)
    {
      Character = character;
    }

    public Characters Character { get; private set; }
    public CharacterStates State { get; private set; }

    public Vector3 Position { get; set; }
    public WayPoint[] WayPoints { get; private set; }
    public bool IsMoveComplete { get; private set; }

    /// <summary>
    /// Setting a path also moves the state to StartingToMove and clears IsMoveComplete, so the
    /// controller starts the move on its next update.
    /// </summary>
    public void SetWayPoints(WayPoint[] wayPoints)
    {
      State = CharacterStates.StartingToMove;
      WayPoints = wayPoints;
      IsMoveComplete = false;
    }

    public void SetIsMoveComplete(bool isMoveComplete)
    {
      IsMoveComplete = isMoveComplete;
    }

    /// <summary>
    /// Only marks the state; the container removes the controller, and the controller destroys the
    /// view.
    /// </summary>
    public void Destroy()
    {
      State = CharacterStates.Destroyed;
    }

    public void SetState(CharacterStates state)
    {
      State = state;
    }
  }
}
