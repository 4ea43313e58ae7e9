/*
 * View types for award window elements; Default is 0, the unset value.
 */
namespace PatrolCafe.Ui
{
        public enum AwardWindowElementViewTypes : int        {        Default,        MoneyMultiplyer,         SmileFace,         MagicIngredientsPlate
    }
}
