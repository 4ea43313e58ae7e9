/*
 * Floating reward label that shows an icon and an amount. It slides linearly to an end point while
 * fading to transparent over the same lifetime, then destroys its own GameObject.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Cafe.Tables
{
    public class TableCleanRewardView : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _text;
        
        private CanvasGroup _canvas;
        /// <summary>
        /// The CanvasGroup is fetched on first use and cached after that.
        /// </summary>
        private CanvasGroup Canvas => _canvas ?? (_canvas = GetComponent<CanvasGroup>());

        public void Init(Sprite sprite, string text, float lifeTime, Vector3 endPoint)
        {
            // When the sprite is null, the prefab's existing icon stays in place.
            if(sprite != null)
                _icon.sprite = sprite;
            
            _text.text = text;
            
            // Only the move tween destroys the object. The fade runs for the same lifetime, so
            // both end together.
            transform.DOMove(endPoint, lifeTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                Destroy(gameObject);
            });
            Canvas.DOFade(0, lifeTime).SetEase(Ease.Linear);
        }
    }
}
