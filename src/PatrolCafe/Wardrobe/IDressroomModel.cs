/*
 * Dressroom model over several girls. Init receives the per-girl models, Show takes a girl and a
 * texture size, and Hide undoes it. Rotation calls and the per-girl dress and hair updates from
 * IWardrobeModel go through it.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Girls;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Wardrobe {
  public interface IDressroomModel : IModel, IWardrobeModel {
    Girls CurrentGirl { get; }
    /// <summary>
    /// Shown state is held in a ChangableProperty rather than a plain bool.
    /// </summary>
    ChangableProperty<bool> IsShown { get; }
    Quaternion Rotation { get; }
    Vector2 TextureSize { get; }
    Texture RenderTexture { get; }
    bool IsRotationActive { get; }
    int GirlsCount { get; }

    void Init(List<IDressroomGirlModel> models);
    void SetVisible(Girls girl, bool isVisible);
    void UpdateRenderTexture(Texture renderTexture);
    void FallbackToGirl(Girls girl);
    void RotateLeft();
    void RotateRight();
    void Show(Girls girl, Vector2 textureSize);
    void Hide();
  }
}
