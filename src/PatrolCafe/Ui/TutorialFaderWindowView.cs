/*
 * Places the tutorial focus and tap marker and shows or hides a finger hint. Positions come either
 * from a world position or from a viewport point scaled by the size of the nearest parent Canvas.
 * The canvas size is looked up lazily and then cached. The finger starts hidden.
 */
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class TutorialFaderWindowView : BaseWindowView
    {
        [SerializeField]
        private RectTransform _focus;
        [SerializeField]
        private RectTransform _tutorialTap;
        [SerializeField]
        private GameObject _fingerObject;
        private Vector2 _canvasSize;

        protected override void Awake()
        {
            base.Awake();
            _fingerObject.SetActive(false);
        }

        public void SetFocusPositionAtViewportPoint(Vector2 viewport)
        {
            Vector2 cs = CanvasSize;
            // Viewport coordinates are scaled by the canvas size. On a 1080×1920 canvas, viewport
            // (0.5, 0.25) gives an anchored position of (540, 480). The focus and the tap marker
            // are moved together.
            Vector2 localPosition = new Vector2(viewport.x * cs.x, viewport.y * cs.y);
            _focus.anchoredPosition = localPosition; 
            _tutorialTap.anchoredPosition = localPosition; 
        }

        public void SetFocusPosition(Vector3 position)
        {
            _focus.position = position; 
            _tutorialTap.position = position; 
        }

        public void SetFocusScale(float scale)
        {
            // Only the focus is scaled; the tap marker keeps its size.
            _focus.localScale = Vector3.one * scale; 
        }

        public void ShowFinger(bool show)
        {
            // SetActive is called only when the state actually changes.
            if(_fingerObject.activeSelf != show)
                _fingerObject.SetActive(show);
        }

        private Vector2 CanvasSize
        {
            get
            {
                // The size is cached after the first nonzero lookup. While it is zero, each read
                // searches again.
                if (_canvasSize != Vector2.zero)
                    return _canvasSize;
                else
                    return _canvasSize = CurrentCanvasSize;
            }
        }

        private Vector2 CurrentCanvasSize
        {
            get
            {
                Canvas canvas = null;
                // The loop has an empty body. Each step reads the Canvas on t, starting at the
                // parent, then moves t up. It stops at the first ancestor that has a Canvas or at
                // the root.
                for (Transform t = transform.parent; 
                    canvas == null && t != null; 
                    canvas = t.GetComponent<Canvas>(), t = t.parent) ;

                return canvas.GetComponent<RectTransform>().sizeDelta;
            }
        }
    }
}
