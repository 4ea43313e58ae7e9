/*
 * Immutable pairing of a clothes type with its icon sprite, passed to the wardrobe window to
 * initialize each dress or hair icon.
 */
using PatrolCafe.Cafe;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    public struct ClothesIconInfo
    {
        readonly ClothesTypes _clothType;
        readonly Sprite _sprite;

        public ClothesIconInfo(ClothesTypes clothType, Sprite sprite)
        {
            _clothType = clothType;
            _sprite = sprite;
        }

        public ClothesTypes ClothType => _clothType;
        public Sprite Sprite => _sprite;
    }
}
