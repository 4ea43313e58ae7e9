/*
 * Per-girl dressroom state: the ISkinModel dress and hair, plus a rotation and a visibility flag,
 * each changed by its own setter.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Wardrobe {
  public interface IDressroomGirlModel : IModel, ISkinModel {
    Girls Girl { get; }
    Quaternion Rotation { get; }
    bool IsVisible { get; }

    void SetRotation(Quaternion rotation);
    void SetVisible(bool isVisible);
  }
}
