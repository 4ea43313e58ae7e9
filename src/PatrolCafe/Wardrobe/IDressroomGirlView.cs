/*
 * Per-girl dressroom view: applies skins, reports its rotation and toggles visibility.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Wardrobe {
  public interface IDressroomGirlView : IView, ISkinView {
    Quaternion Rotation { get; }

    void SetVisible(bool isVisible);
  }
}
