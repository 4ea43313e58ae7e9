/*
 * Holds one dressroom girl's state: her rotation, her visibility, and her current dress and hair
 * types with their skin infos. The skin infos come from ConfigClothes. UpdateDress and UpdateHair
 * ignore a type equal to the current one, so the config is queried only on a change.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    public class DressroomGirlModel : BaseModelWithProperties, IDressroomGirlModel
    {
        private readonly ConfigClothes _configClothes;

        public DressroomGirlModel(Girls girl, ConfigClothes configClothes)
        {
            _configClothes = configClothes;
            Girl = girl;
        }

        public Girls Girl { get; private set; }
        public Quaternion Rotation { get; private set; }
        public bool IsVisible { get; private set; }
        public ClothesTypes Dress { get; private set; }
        public ClothesTypes Hair { get; private set; }
        public SkinInfo DressSkin { get; private set; }
        public SkinInfo HairSkin { get; private set; }

        /// <summary>
        /// Called by the girl controller at construction with the view's local rotation.
        /// </summary>
        public void SetRotation(Quaternion rotation)
        {
            Rotation = rotation;
        }

        public void SetVisible(bool isVisible)
        {
            IsVisible = isVisible;
        }

        public void UpdateDress(ClothesTypes dress)
        {
            // Dress starts at default(ClothesTypes), so a first request for that value returns
            // here and DressSkin stays null until a different type is set.
            if (Dress == dress) return;

            Dress = dress;
            DressSkin = _configClothes.GetDressSkinInfo(Girl, dress);
        }

        public void UpdateHair(ClothesTypes hair)
        {
            if (Hair == hair) return;

            // Same rule as dress: an unchanged type skips the config lookup, and the default type
            // leaves HairSkin null.
            Hair = hair;
            HairSkin = _configClothes.GetHairSkinInfo(Girl, hair);
        }
    }
}
