/*
 * Gathers everything the costume info window shows for one clothes type, all at construction:
 * localized name, dress and hair icons, bonus key and value, price, and whether the player's money
 * covers it. Each value comes from a ConfigClothes lookup keyed by the unlock info's ClothesType.
 * Nothing is refreshed later, so money that changes after opening is not reflected.
 */
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class CostumeInfoWindowModel : BaseInitableWindowModel<CostumeInfoWindowData>
    {
        public WardrobeWindowUnlockInfo UnlockInfo { get; private set; }
        public string DressName { get; private set; }
        public Sprite DressSprite { get; private set; }
        public Sprite HairSprite { get; private set; }
        public string BonusLocKey { get; private set; }
        public int BonusValue { get; private set; }
        public int Cost { get; private set; }
        public bool IsEnoughMoney { get; private set; }
        
        public override bool CanBeClosedWithBack => true;
        public override bool IsClosingWithBackBlocked => false;
        
        public CostumeInfoWindowModel(CostumeInfoWindowData data, ConfigClothes configClothes, IMoney money) : base(data)
        {
            UnlockInfo = data.Info;
            
            var clothesType = UnlockInfo.ClothesType;
            
            var dressLocKey = configClothes.GetDressLocKey(clothesType);
            DressName = UnityUi.Localization.Localization.Get(dressLocKey);
            var clothesInfo = configClothes.GetClothesInfo(clothesType);
            DressSprite = clothesInfo.DressIcon;
            HairSprite = clothesInfo.HairIcon;
            
            BonusLocKey = configClothes.GetBonusLocalizationKey(clothesType);
            BonusValue = configClothes.GetBonusValue(clothesType);

            Cost = clothesInfo.Cost;
            // An equal amount counts as affordable: 100 coins against a cost of 100 gives true.
            IsEnoughMoney = money.Count >= Cost;
        }
    }
}
