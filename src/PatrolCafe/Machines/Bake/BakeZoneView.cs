/*
 * Positions and sizes the sprite that marks the oven's target band. It maps a normalized centre
 * between two reference transforms and scales the band's vertical size by a fixed aspect factor.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Bake
{
    public class BakeZoneView : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private SpriteRenderer _spriteRenderer;

        [SerializeField]
        private float _aspect;

        [SerializeField]
        private Transform _bottom;

        [SerializeField]
        private Transform _top;
        #endregion
        public void SetCentre(float centrePositionNormalized)
        {
            Vector3 currentPosition = _spriteRenderer.transform.position;
            // A value of 0 puts the centre at _bottom and 1 puts it at _top; the factor is
            // clamped, and x and z stay unchanged.
            float y = Mathf.Lerp(_bottom.position.y, _top.position.y, centrePositionNormalized);
            _spriteRenderer.transform.position = new Vector3(currentPosition.x, y, currentPosition.z);
        }

        public void SetHeight(float height)
        {
            // The product becomes the sprite's vertical size while its horizontal size is kept.
            // For example, _aspect 5 and height 0.2 give 1 unit. SpriteRenderer.size only changes
            // the drawn shape in sliced or tiled draw mode.
            float width = _aspect * height;
            Vector2 spriteSize = _spriteRenderer.size;
            _spriteRenderer.size = new Vector2(spriteSize.x, width);
        }
    }
}
