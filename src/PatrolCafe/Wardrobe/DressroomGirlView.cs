using DRARITEC.Audio;
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    /// <summary>
    /// Scene component for one girl: visibility and swapping of dress and hair.
    /// </summary>
    public class DressroomGirlView : BaseViewMonoBehaviour, IDressroomGirlView
    {
        private const Sound ClothSound = Sound.ClothOnChar;
        
        private ISkinView _skinView;

        public Quaternion Rotation => transform.localRotation;

        private ISkinView SkinView =>
            _skinView ?? (_skinView = GetComponent<SkinView>());
        
        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }

        public void SetDress(ClothesTypes dress, SkinInfo skinInfo)
        {
            SkinView.SetDress(dress, skinInfo);
            
            // Plays on every call, even when the skin view ignores an unchanged type.
            ClothSound.Play();
        }

        public void SetHair(ClothesTypes hair, SkinInfo skinInfo)
        {
            SkinView.SetHair(hair, skinInfo);
            
            ClothSound.Play();
        }
    }
}
