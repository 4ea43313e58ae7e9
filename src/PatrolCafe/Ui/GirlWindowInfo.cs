/*
 * Read-only bundle of the girl window's info texts and numbers, each set once in the constructor
 * and exposed through properties with private setters. The constructor parameter girlDesc becomes
 * GirlDescription, and every other parameter maps to the property of the same name.
 */
namespace PatrolCafe.Ui
{
    public class GirlWindowInfo
    {
        public GirlWindowInfo(string girlDesc, string magicName, int actionTime, int cooldown, string currentClothes, string clothesBonus, int clothesBonusValue)
        {
            GirlDescription = girlDesc;
            MagicName = magicName;
            ActionTime = actionTime;
            Cooldown = cooldown;
            CurrentClothes = currentClothes;
            ClothesBonus = clothesBonus;
            ClothesBonusValue = clothesBonusValue;
        }

        public string GirlDescription { get; private set; }
        public string MagicName { get; private set; }
        public int ActionTime { get; private set; }
        public int Cooldown { get; private set; }
        public string CurrentClothes { get; private set; }
        public string ClothesBonus { get; private set; }
        public int ClothesBonusValue { get; private set; }
    }
}
