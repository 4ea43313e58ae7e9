/*
 * Shows a texture on a RawImage and reports the image's rect size as the texture display size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class RawImageTexturePresenter : BaseTexturePresenter
    {
        [SerializeField] private RawImage _rawImage;

        public override Vector2 TextureSize
        {
            get
            {
                var rectTransform = _rawImage.GetComponent<RectTransform>();
                var rect = rectTransform.rect;
                
                return new Vector2(rect.width, rect.height);
            }
        }

        public override void ShowTexture(Texture texture)
        {
            _rawImage.texture = texture;

            var color = _rawImage.color;
            // Alpha 0 hides the image when there is no texture; the RGB channels keep their value.
            color.a = texture == null ? 0f : 1f;
            _rawImage.color = color;
        }
    }
}
