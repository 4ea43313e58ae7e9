/*
 * Dressroom view: a start-point Transform, a render texture, a rotation setter, and show and hide
 * calls that take a texture size.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe;
using UnityEngine;

namespace PatrolCafe.Wardrobe {
  public interface IDressroomView : IView, IRoot {
    Transform StartPoint { get; }
    Texture RenderTexture { get; }

    void SetRotation(Quaternion rotation);
    void Show(Vector2 textureSize);
    void Hide();
  }
}
