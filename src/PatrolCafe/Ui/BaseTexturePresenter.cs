/*
 * Abstract component base for showing a texture and reporting its display size.
 */
using UnityEngine;

namespace PatrolCafe.Ui
{
    public abstract class BaseTexturePresenter : MonoBehaviour, ITexturePresenter
    {
        public abstract Vector2 TextureSize { get; }
        public abstract void ShowTexture(Texture texture);
    }
}
