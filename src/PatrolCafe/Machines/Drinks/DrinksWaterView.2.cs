/*
 * Shows a water container's fill: a material float sets the drawn level and a material colour sets
 * the rim, while a level sprite slides between two marker transforms. SetWaterLevel and SetLevelY
 * both take a 0–1 value, which Mathf.Lerp clamps.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;
using PatrolCafe.DI;
using UnityEngine;

namespace PatrolCafe.Machines.Drinks
{
    public class DrinksWaterView : BaseViewMonoBehaviour
    {
        // Private Fields

        [SerializeField] private float _waterZeroBorder;
        [SerializeField] private MeshRenderer _renderer;
        [SerializeField] private SpriteRenderer _levelSprite;

        [SerializeField] private Transform _topLevelTransform;
        [SerializeField] private Transform _bottomLevelTransform;

        /// <summary>
        /// The level property's range in shader units. x is a low reference used only to scale
        /// BottomShift; y is the level SetWaterLevel reaches at 1.
        /// </summary>
        private readonly Vector2 _waterShaderBorders = new Vector2(0.13f, 0.5f);

        // Private Properties

        private float LevelScale => _levelSprite.transform.localScale.y;

        private float TopLevelY => _topLevelTransform.localPosition.y - BorderShift;
        private float BottomLevelY => _bottomLevelTransform.localPosition.y + BottomShift + BorderShift;

        /// <summary>
        /// Half-height the sprite gains from its y scale, (scale − 1) × bounds half-height. A scale
        /// of 1.5 with a half-height of 0.4 gives 0.2, which pulls both travel limits inward.
        /// </summary>
        private float BorderShift
        {
            get
            {
                var sprite = _levelSprite.sprite;
                var pivotY = sprite.bounds.extents.y;

                return (LevelScale - 1) * pivotY;
            }
        }

        /// <summary>
        /// Equals span × (_waterZeroBorder − 0.13) / 0.37, the span share below the zero border in
        /// shader terms. A zero border of 0.2 and a span of 1 give about 0.19; a border of 0.13
        /// gives 0.
        /// </summary>
        private float BottomShift
        {
            get
            {
                var fromDelta = _waterShaderBorders.y - _waterZeroBorder;
                var toDelta = _waterShaderBorders.y - _waterShaderBorders.x;
                var yDelta = _topLevelTransform.localPosition.y - _bottomLevelTransform.localPosition.y;

                var stepShift = fromDelta * yDelta / toDelta;

                return yDelta - stepShift;
            }
        }

        private const string Prop = "_level";
        private const string Color = "_rim_color";

        // Public Methods

        public void SetWaterLevel(float normalizedLevel)
        {
            _renderer.material.SetFloat(Prop, Mathf.Lerp(_waterZeroBorder, _waterShaderBorders.y, normalizedLevel));
        }

        public void SetWaterColor(UnityEngine.Color color)
        {
            _renderer.material.SetColor(Color, color);
        }

        public void SetLevelY(float normalizedY)
        {
            var position = _levelSprite.transform.localPosition;
            position.y = Mathf.Lerp(BottomLevelY, TopLevelY, normalizedY);
            _levelSprite.transform.localPosition = position;
        }
    }
}
