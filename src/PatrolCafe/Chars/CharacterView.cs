/*
 * Scene object for a character that hands path following to a serialized BaseViewMover and exposes
 * its transform pose.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Chars
{
  public class CharacterView : BaseViewMonoBehaviour
  {
    [SerializeField]
    private BaseViewMover _mover;
    [SerializeField]
    private Characters _character;

    #region PublicMethods

    public bool IsMovingFinished
    {
      get { return _mover.FinishedMoving; }
    }
    public Vector3 Position
    {
      get { return transform.position; } set { transform.position = value; }
    }
    public Quaternion Rotation
    {
      get { return transform.rotation; }
      set { transform.rotation = value; }
    }

    #endregion



    protected Characters Character
    {
      get
      {
        return _character;
      }
    }
    protected BaseViewMover Mover
    {
      get
      {
        return _mover;
      }
    }
    public override void DoUpdate()
    {
      base.DoUpdate();
      // The mover is ticked after the base view, so it advances only while something ticks this
      // view.
      _mover.DoUpdate();
    }
    public override void DoLateUpdate()
    {
      base.DoLateUpdate();
      _mover.DoLateUpdate();
    }

    public virtual void Move(WayPoint[] waypoints)
    {
      _mover.MoveTo(waypoints);
    }

    public virtual void Destroy()
    {
      // Destroys the whole GameObject; Unity carries this out at the end of the frame.
      Object.Destroy(gameObject);
    }
  }
}
