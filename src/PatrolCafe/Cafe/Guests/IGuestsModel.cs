/*
 * Spawns standard guests, with or without a given order, and a special character.
 * SetSpawnCharacter takes that character's settings: machine types, a chance step, a guest count
 * before the character and magic ingredients. The model also exposes all guests, the guests
 * showing an order or having one, the awarded count, and award gathering.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using PatrolCafe.Chars;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Kitchen;
using PatrolCafe.Orders;

namespace PatrolCafe.Cafe.Guests
{
    public interface IGuestsModel : IModel
    {
        bool IsAllowedToSpawnGuests { get; set; }
        int AwardedGuestsCount { get; }
        IGuest GuestShowingOrder { get; }
        IGuest GuestOrdered { get; }

        IEnumerable<IGuest> Guests { get; }

        IGuest GuestCharacter { get; }

        IGuest SpawnGuestStandard();

        IGuest SpawnGuestStandard(IOrder order);

        void SetSpawnCharacter(
            GuestCharacters character,
            List<MachineTypes> machines,
            float chanceStep,
            int guestsBeforeCharacter,
            List<IngredientAtKitchen> magicIngredients);

        void SpawnCharacter();
        void GatherAllAwards();
        void PauseOrder();
    }
}
