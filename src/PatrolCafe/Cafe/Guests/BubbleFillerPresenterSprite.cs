/*
 * Drives a progress fill drawn by the sprite's shader through two material properties. Awake
 * passes in where the sprite sits within its texture, and later calls set the progress value.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public class BubbleFillerPresenterSprite : BaseViewMonoBehaviour
    {
        private const string ProgressPropertyName = "_Progress";
        private const string ProgressBoundsPropertyName = "_Bounds";

        [SerializeField]
        private SpriteRenderer _progressRenderer;

        public BubbleFillerPresenterSprite()
        {
        }

        private Material _progressMaterial => _progressRenderer.material;

        public void Awake()
        {
            // Normalizes the sprite's texture rectangle to 0–1 terms (x, y, width, height). For
            // example, a 64×64 sprite at (128, 0) in a 512×256 atlas gives (0.25, 0, 0.125, 0.25).
            var progressBounds = new Vector4(
                _progressRenderer.sprite.textureRect.x / _progressRenderer.sprite.texture.width,
                _progressRenderer.sprite.textureRect.y / _progressRenderer.sprite.texture.height,
                _progressRenderer.sprite.textureRect.width / _progressRenderer.sprite.texture.width,
                _progressRenderer.sprite.textureRect.height / _progressRenderer.sprite.texture.height);

            _progressRenderer.material.SetVector(ProgressBoundsPropertyName, progressBounds);
        }

        public void ShowProgress(bool show)
        {
            _progressRenderer.gameObject.SetActive(show);
            // Showing or hiding the fill always restarts progress at zero.
            _progressMaterial.SetFloat(ProgressPropertyName, 0f);
        }

        public void SetProgress(float progress)
        {
            _progressMaterial.SetFloat(ProgressPropertyName, progress);
        }
    }
}
