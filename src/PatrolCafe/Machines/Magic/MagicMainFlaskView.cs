/*
 * Shows the main flask's liquid as stacked sprite layers, one for each run of consecutive
 * identical ingredients, and animates their heights using the injected time provider. Each
 * AddLiquid adds a unit, retargets every layer's height in proportion to its share, and enables
 * the spray button once the count reaches the maximum. Spray and DoReset instead start a drain
 * animation, and the layers are destroyed when it finishes. CheckLiquidForUpdate, called from
 * DoUpdate, lerps the layer heights and the bubble collider toward their targets. A click recorded
 * after DoUpdate becomes a spray in DoLateUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Audio;
using DRARITEC.MVC;
using ModestTree;
using PatrolCafe.Config;
using PatrolCafe.Time;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Machines.Magic
{
    //--------------------------------------------------------------------------------------------------------------------------------------//
    public class MagicMainFlaskView : BaseViewMonoBehaviour
    {
        private const Sound DialingFlaskSound = Sound.MagicDialingFlasks;
        private const Sound EssenceSound = Sound.MagicEssence;

        //___________________________________________________________________________________________________________
        [SerializeField]
        private SpriteRenderer _liquid;

        /// <summary>
        /// Total height the stacked layers reach when the flask is full, and also the amount each
        /// layer sinks when draining.
        /// </summary>
        [SerializeField]
        private float _maximumFillValue;

        [SerializeField]
        private GameObject _layersHandler;

        /// <summary>
        /// Sorting order just below the first layer; the first layer gets this value plus one.
        /// </summary>
        [SerializeField]
        private int _leastLiquidLayer;

        [SerializeField]
        private ParticleSystem _sprayParticleSystem;

        [SerializeField]
        private BaseInteractableButton _button;

        [SerializeField]
        private float _fillingAnimationTime = 1;

        [SerializeField]
        private float _releasingAnimationTime = 1;

        [SerializeField]
        private float _maximumBubbleMaskHeight;

        [SerializeField]
        private BoxCollider2D _bubleColldier;

        private ITimeProvider _timeProvider;
        /// <summary>
        /// Start time of the current fill or drain animation; every AddLiquid resets it, so each
        /// pour restarts the animation.
        /// </summary>
        private DateTime _flaskFillingStartTime;
        /// <summary>
        /// Layers in pouring order; the list is created in Awake, which must run before AddLiquid
        /// or DoReset.
        /// </summary>
        private List<LiquidLayer> _liquidComposite;
        /// <summary>
        /// Length in seconds of the running animation: the filling time for pours and the releasing
        /// time for drains.
        /// </summary>
        private float _currentAnimationDuration;
        private bool _isClicked;
        /// <summary>
        /// Set whenever an animation starts and cleared once it reaches its end, so
        /// CheckLiquidForUpdate runs only while something moves.
        /// </summary>
        private bool _isLiquidNeedUpdate;
        /// <summary>
        /// Marks a reset drain in progress: the bubble collider shrinks and clicks are hidden
        /// through IsReset until ClearLayers clears it.
        /// </summary>
        private bool _isReset;
        private int _maximumIngredientsCount;
        private int _currentIngredientsCount;

        //___________________________________________________________________________________________________________
        public Vector3 BtnPosition
        {
            get
            {
                // Averages the four world corners of the button's RectTransform, which gives the
                // centre of its rectangle in world space.
                var rectTr = _button.GetComponent<RectTransform>();
                var position = Vector3.zero;
                var array = new Vector3[4];
                rectTr.GetWorldCorners(array);
                array.ForEach(c => position += c);

                return position / 4;
            }
        }

        public bool IsSprayed { get; private set; }
        /// <summary>
        /// True only when the counts are equal, which includes a maximum of 0 with nothing poured.
        /// </summary>
        public bool IsFull => _maximumIngredientsCount == _currentIngredientsCount;
        /// <summary>
        /// Fraction of the maximum poured, for example 3 of 4 gives 0.75; a maximum of 0 or less
        /// yields 0 instead of dividing.
        /// </summary>
        public float Progress => _maximumIngredientsCount > 0 ? (float)_currentIngredientsCount / _maximumIngredientsCount : 0;
        public bool IsReset => _isReset;

        //___________________________________________________________________________________________________________
        public void Awake()
        {
            _liquidComposite = new List<LiquidLayer>();
        }

        public void AddLiquid(IngredientId ingredietId, Color color)
        {
            // Stopping before playing restarts the dialing sound on each pour.
            Sound.MagicDialingFlasks.Stop();
            Sound.MagicDialingFlasks.Play();

            // A new layer starts only for the first pour or when the ingredient differs from the
            // top layer's; repeating an ingredient thickens the existing top layer.
            if (!_liquidComposite.Any() || _liquidComposite.Last().Id != ingredietId)
            {
                var layerSprite = Instantiate(_liquid, _layersHandler.transform);
                // Each new layer sorts one above the previous one: with _leastLiquidLayer at 5,
                // the first layer gets 6, the next gets 7, and so on.
                var layerSortingOrderValue = !_liquidComposite.Any()
                    ? _leastLiquidLayer
                    : _liquidComposite.Last().LayerSprite.sortingOrder;

                // The layer starts at zero units, and the increment below gives it its first unit.
                _liquidComposite.Add(new LiquidLayer(layerSprite, ingredietId, 0));
                _liquidComposite.Last().LayerSprite.color = color;
                _liquidComposite.Last().LayerSprite.sortingOrder = ++layerSortingOrderValue;
            }

            _liquidComposite.Last().IngredientsCount++;
            _currentIngredientsCount++;

            // Enables the spray button once the count reaches or passes the maximum.
            if (_currentIngredientsCount >= _maximumIngredientsCount)
                _button.SetInteractable(true);

            RecalculateTargetLiquidLevel();
        }

        public void DoReset()
        {
            if (_liquidComposite.Any())
            {
                // Only a flask that holds layers drains and marks the reset; an empty flask just
                // has its state cleared below.
                ReleaseFlask();
                _isReset = true;
            }

            _button.SetInteractable(false);
            IsSprayed = false;
            // The unit count restarts at zero straight away, while the old layers stay visible
            // until the drain finishes.
            _currentIngredientsCount = 0;
        }

        public void SetIsButtonClicked(bool isClicked)
        {
            _isClicked = isClicked;
        }

        public void SetMaximumIngredients(int count)
        {
            _maximumIngredientsCount = count;
        }

        public void Spray()
        {
            EssenceSound.Play();
            _button.SetInteractable(false);
            _sprayParticleSystem.Play();
            ReleaseFlask();
            // IsSprayed makes the finished drain destroy the layers and makes the bubble collider
            // shrink instead of grow.
            IsSprayed = true;
        }

        public override void DoUpdate()
        {
            // Clears the previous click first, so a click must be set through SetIsButtonClicked
            // after this call and before DoLateUpdate to cause a spray.
            _isClicked = false;

            if (_isLiquidNeedUpdate)
                CheckLiquidForUpdate();
        }

        public override void DoLateUpdate()
        {
            if (_isClicked)
                Spray();
        }

        public void SetTimeProvider(ITimeProvider timeProvider)
        {
            _timeProvider = timeProvider;
        }

        //___________________________________________________________________________________________________________
        private void ReleaseFlask()
        {
            _currentAnimationDuration = _releasingAnimationTime;
            _flaskFillingStartTime = _timeProvider.Now;
            _isLiquidNeedUpdate = true;

            // Each layer records its current height as the lerp start and aims to sink by the full
            // fill height; heights that would go negative end at zero.
            foreach (var layer in _liquidComposite)
            {
                layer.CurrentFillValue = layer.LayerSprite.size.y;
                layer.TargetFillValue = layer.LayerSprite.size.y - _maximumFillValue;
            }
        }


        private void RecalculateTargetLiquidLevel()
        {
            // Accumulated target height of the layers processed so far, added to each layer's own
            // share so that targets stack.
            var prevLayerFinalHeight = 0f;

            _flaskFillingStartTime = _timeProvider.Now;
            _isLiquidNeedUpdate = true;
            _currentAnimationDuration = _fillingAnimationTime;

            // Walks from the newest layer to the oldest, so the oldest layer, which is drawn
            // behind the rest, reaches the full height. For example, 2 units of A followed by 1 of
            // B with a fill height of 1.2 gives B 0.4 and A 0.8 + 0.4 = 1.2.
            for (var i = _liquidComposite.Count - 1; i >= 0; i--)
            {
                var layer = _liquidComposite[i];
                var concreteLayerHeight = (float)layer.IngredientsCount /
                                          (float)_currentIngredientsCount * _maximumFillValue;

                // The current height becomes the lerp start, so a pour made mid-animation
                // continues from where the layer is now.
                layer.CurrentFillValue = layer.LayerSprite.size.y;
                layer.TargetFillValue = concreteLayerHeight + prevLayerFinalHeight;
                prevLayerFinalHeight = layer.TargetFillValue;
            }
        }

        private void CheckLiquidForUpdate()
        {
            // Elapsed fraction of the animation, clamped to 0..1; for example, 0.25 s into a 1 s
            // animation gives 0.25.
            var percentage =
                Mathf.Clamp01((float)_timeProvider.Now.Subtract(_flaskFillingStartTime).TotalSeconds /
                              _currentAnimationDuration);

            for (var i = _liquidComposite.Count - 1; i >= 0; i--)
            {
                var layer = _liquidComposite[i];

                // Layers already at their target height are left untouched.
                if (layer.LayerSprite.size.y == layer.TargetFillValue)
                    continue;

                var newHeight = Mathf.Lerp(layer.CurrentFillValue, layer.TargetFillValue, percentage);

                // A lower bound of 0 keeps drained layers from taking a negative height.
                layer.LayerSprite.size = new Vector2(layer.LayerSprite.size.x, Mathf.Clamp(newHeight, 0, newHeight));
            }

            if (_bubleColldier.size.y != 0 || _bubleColldier.size.y != _maximumBubbleMaskHeight)
            {
                // After a spray or reset the bubble collider shrinks from its maximum height to
                // zero; otherwise it grows from zero to the maximum over the same fraction.
                _bubleColldier.size = IsSprayed || _isReset
                    ? new Vector2(_bubleColldier.size.x, Mathf.Lerp(_maximumBubbleMaskHeight, 0f, percentage))
                    : new Vector2(_bubleColldier.size.x, Mathf.Lerp(0f, _maximumBubbleMaskHeight, percentage));

                // An offset of half the height keeps the collider's bottom edge at its local
                // origin while the height changes.
                _bubleColldier.offset = new Vector2(_bubleColldier.offset.x, _bubleColldier.size.y / 2);
            }

            // Heights keep animating on later frames until the full duration has passed.
            if (percentage != 1)
                return;

            _isLiquidNeedUpdate = false;

            // A finished drain after a spray or reset destroys the layers; a finished fill keeps
            // them.
            if (IsSprayed || _isReset)
                ClearLayers();
        }

        private void ClearLayers()
        {
            _liquidComposite.ForEach(i => Destroy(i.LayerSprite.gameObject));
            _liquidComposite.Clear();
            // Clearing the reset mark lets clicks count again.
            _isReset = false;
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------//
}
