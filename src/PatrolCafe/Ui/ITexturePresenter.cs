/*
 * Shows a given texture and reports the texture size as a Vector2.
 */
using UnityEngine;

namespace PatrolCafe.Ui
{
    public interface ITexturePresenter
    {
        Vector2 TextureSize { get; }

        void ShowTexture(Texture texture);
    }
}
