/*
 * The dressroom's scene side: it holds the girls' root, the start point and the camera. It applies
 * the model's rotation to the root. Show turns the camera on and makes it render into a new
 * RenderTexture; Hide turns the camera off and releases the texture, and so does OnDestroy.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    public class DressroomView : BaseViewMonoBehaviour, IDressroomView
    {
        [SerializeField] private RenderTextureFormat _format;

        [Header("Other")] 
        [SerializeField] private Transform _girlsRoot;

        [SerializeField] private Transform _startPoint;
        [SerializeField] private UnityEngine.Camera _cam;
        
        private RenderTexture _renderTexture;

        [Header("Render Texture settings")]
        [SerializeField] private int _renderTextureMultiplier = 2;

        /// <summary>
        /// Depth buffer bits passed to the RenderTexture constructor.
        /// </summary>
        [SerializeField] private int _depth = 32;
        
        public Transform Root => _girlsRoot;
        public Transform StartPoint => _startPoint;
        public Texture RenderTexture => _renderTexture;
        
        private void OnDestroy()
        {
            DestroyRenderTexture();
        }

        public void SetRotation(Quaternion rotation)
        {
            // Sets world rotation, so each girl placed around the root turns with it.
            _girlsRoot.rotation = rotation;
        }
        
        public void Show(Vector2 textureSize)
        {
            _cam.gameObject.SetActive(true);
            CreateRenderTexture(textureSize);
        }

        public void Hide()
        {
            _cam.gameObject.SetActive(false);
            DestroyRenderTexture();
        }
        
        // PRIVATE METHODS ====================================================================================== PRIVATE METHODS
        
        private void CreateRenderTexture(Vector2 rectSize)
        {
            // An existing texture is kept, so a new size is ignored until Hide releases the old
            // one.
            if (_renderTexture != null) return;
            
            // _renderTexture is null at this point, so this only clears the camera's target.
            DestroyRenderTexture();
            
            rectSize *= _renderTextureMultiplier;

            // The casts drop any fractional part of the scaled size.
            _renderTexture = new RenderTexture((int) rectSize.x, (int) rectSize.y, _depth, _format);
            _cam.targetTexture = _renderTexture;
        }

        private void DestroyRenderTexture()
        {
            // The target is cleared before release, so the camera no longer points at the texture
            // being released.
            _cam.targetTexture = null;
            if (_renderTexture == null) return;
            
            _renderTexture.DiscardContents();
            _renderTexture.Release();
            _renderTexture = null;
        }
    }
}
