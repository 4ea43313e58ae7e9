/*
 * View of the girl window. It delegates the level bar, info panel and gift bar to sub-views, and
 * exposes their click flags and the dressroom area size. It forwards DoLateUpdate to the gift bar
 * and info sub-views, and the info view clears its wardrobe click flag there.
 */
using PatrolCafe.Cafe.Girls;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class GirlWindowView : BaseWindowView
    {
        [SerializeField]
        private Text _girlName;
        [SerializeField]
        private GirlWindowLevelBarView _levelBarView;
        [SerializeField]
        private GirlWindowInfoView _infoView;
        [SerializeField]
        private GirlWindowGiftBarView _giftBarView;
        [SerializeField]
        private RectTransform _dressroomTextureRect;
        [SerializeField]
        private RawImage _dressroomTexture;
        [SerializeField]
        private Transform _magicIconRoot;

        private GameObject _magicIcon;

        /// <summary>
        /// Width and height of the rect that shows the dressroom texture, in the rect's local
        /// units. This size goes to the model for the dressroom render.
        /// </summary>
        public Vector2 DressroomWindowSize => new Vector2(_dressroomTextureRect.rect.width, _dressroomTextureRect.rect.height);
        public bool IsWardrobeButtonClicked => _infoView.IsWardrobeButtonClicked;
        public bool IsGiftButtonClicked => _giftBarView.IsGiftButtonClicked;

        public void SetMagicImage(GameObject magicIconPrefab)
        {
            // Creates the icon as a child of the icon root and keeps the reference to that
            // instance.
            _magicIcon = Instantiate(magicIconPrefab, _magicIconRoot);
        }

        public void SetCaption(string girlName)
        {
            _girlName.text = girlName;
        }
        
        public void SetLevelBar(GirlWindowLevelBar levelBar)
        {
            _levelBarView.Init(levelBar);
        }

        public void SetInfo(GirlWindowInfo info)
        {
            _infoView.Init(info);
        }

        public void SetGiftBar(float progress)
        {
            _giftBarView.SetProgress(progress);
        }

        public void UpdateDressroomTexture(Texture texture)
        {
            _dressroomTexture.texture = texture;
            var color = _dressroomTexture.color;
            // Alpha drops to 0 when there is no texture, so an empty RawImage does not draw as a
            // solid rectangle.
            color.a = texture == null ? 0 : 1f;
            _dressroomTexture.color = color;
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            // The info view clears its wardrobe click flag in its late update, so that flag lasts
            // until this call.
            _giftBarView.DoLateUpdate();
            _infoView.DoLateUpdate();
        }
    }
}
