/*
 * Two enums for dialogs: provider types, and the sprite identifiers passed to
 * IDialogSpriteProvider.GetSprite. Neither enum has explicit values, so each member's number is
 * its position, with None at 0. Inserting a member into DialogSprites shifts every later value,
 * which matters wherever those numbers are stored rather than the names.
 */
namespace PatrolCafe.Config
{
    public enum DialogProviderTypes
    {
        None,
        CurrentMachineTargetIngredient
    }
    
    public enum DialogSprites
    {
        None,
        Alyonka_Glad,
        Alyonka_Grim,
        Alyonka_Normal,
        Cat_Angry,
        Cat_Normal,
        Cat_Teaching,
        Masha_Normal,
        Masha_Glad,
        Masha_Clever,
        Varya_Normal,
        Varya_Glad,
        Varya_strogaya,
        Snezhka_normal,
        Foma_normal,
        Foma_glad,
        Foma_sad,
        Erema_normal,
        Erema_glad,
        Erema_sad,
        Old_Yaga_normal,
        Old_Yaga_sad,
        Old_Yaga_glad,
        Young_Yaga_normal,
        Young_Yaga_sad,
        Young_Yaga_glad,
        Leshoi_normal,
        Leshoi_sad,
        Leshoi_glad,
        Koshey_normal,
        Koshey_sad,
        Koshey_glad,
        Vasilisa_normal,
        Vasilisa_sad,
        Vasilisa_glad,
        Catmorok_normal,
        Catmorok_angry,
        Varya_phone,
        Alonka_phone,
        Snezhka_phone,
        Masha_phone
    }
}
