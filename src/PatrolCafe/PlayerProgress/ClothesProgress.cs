/*
 * Stores which clothes the player has bought, serialized through _purchasedClothes; each item is
 * recorded once, and recording it marks the part changed.
 */
using System.Collections.Generic;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    /// <inheritdoc />
    public class ClothesProgress : BaseProgressPart
    {
        [SerializeField]
        private List<ClothesTypes> _purchasedClothes;

        public ClothesProgress()
        { }

        /// <summary>
        /// The field has no initializer, so the list is created on first access.
        /// </summary>
        private List<ClothesTypes> PurchasedClothes => _purchasedClothes ?? (_purchasedClothes = new List<ClothesTypes>());
        
        public bool IsClothesPurchased(ClothesTypes cloth)
        {
            return PurchasedClothes.Contains(cloth);
        }

        public bool PurchaseCloth(ClothesTypes cloth)
        {
            // Buying an item already owned returns false and leaves IsChanged untouched.
            if (IsClothesPurchased(cloth)) return false;
            
            PurchasedClothes.Add(cloth);
            IsChanged = true;
            
            return true;
        }
    }
}
