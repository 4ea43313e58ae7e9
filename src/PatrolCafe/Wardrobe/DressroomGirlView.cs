/*
 * Component added to each spawned girl object. It switches the object on or off, passes dress and
 * hair changes to the SkinView on the same object, and plays the cloth sound on each change. It
 * remembers the last types applied, so repeated calls with the same type do nothing.
 */
using DRARITEC.Audio;
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    public class DressroomGirlView : BaseViewMonoBehaviour, IDressroomGirlView
    {
        private const Sound ClothSound = Sound.ClothOnChar;
        
        private ISkinView _skinView;
        private ClothesTypes _dress;
        private ClothesTypes _hair;

        /// <summary>
        /// Local rotation, relative to the root the girl was parented under when spawned.
        /// </summary>
        public Quaternion Rotation => transform.localRotation;

        /// <summary>
        /// Fetched with GetComponent on first use and cached in the field after that.
        /// </summary>
        private ISkinView SkinView =>
            _skinView ?? (_skinView = GetComponent<SkinView>());
        
        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }

        public void SetDress(ClothesTypes dress, SkinInfo skinInfo)
        {
            // Acts only on a change: the skin is swapped and the cloth sound played then.
            if (_dress == dress) return;
            _dress = dress;
            SkinView.SetDress(dress, skinInfo);
            ClothSound.Play();
        }

        public void SetHair(ClothesTypes hair, SkinInfo skinInfo)
        {
            // As with dress, a first call with default(ClothesTypes) does nothing and plays no
            // sound.
            if (_hair == hair) return;
            _hair = hair;
            SkinView.SetHair(hair, skinInfo);
            ClothSound.Play();
        }
    }
}
