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
        private ClothesTypes _dress;
        private ClothesTypes _hair;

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
            
            // Plays only on a change, as the skin view swaps the mesh only then.
            if (_dress == dress) return;
            _dress = dress;
            ClothSound.Play();
        }

        public void SetHair(ClothesTypes hair, SkinInfo skinInfo)
        {
            SkinView.SetHair(hair, skinInfo);
            
            if (_hair == hair) return;
            _hair = hair;
            ClothSound.Play();
        }
    }
}
