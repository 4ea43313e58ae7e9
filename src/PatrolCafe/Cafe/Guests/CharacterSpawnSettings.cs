using System.Collections.Generic;
using PatrolCafe.Kitchen;
using PatrolCafe.Orders;

namespace PatrolCafe.Cafe.Guests
{
    /// <summary>
    /// What the next story character guest needs: who, which machines its order uses, its spawn
    /// chance step, the guest count that forces it, and the magic ingredients of its order. A
    /// struct, so an unset value is Empty.
    /// </summary>
    public struct CharacterSpawnSettings
    {
        public static readonly CharacterSpawnSettings Empty = default(CharacterSpawnSettings);

        public CharacterSpawnSettings(GuestCharacters character, List<MachineTypes> machinesForQuest, float chanceStep,
            int guestsBeforeCharacter, List<IngredientAtKitchen> magicIngredients)
        {
            Character = character;
            MachinesForQuest = machinesForQuest;
            ChanceStep = chanceStep;
            GuestsBeforeCharacter = guestsBeforeCharacter;
            MagicIngredients = magicIngredients;
        }

        public GuestCharacters Character { get; }
        public List<MachineTypes> MachinesForQuest { get; }
        public float ChanceStep { get; }
        public int GuestsBeforeCharacter { get; }
        public List<IngredientAtKitchen> MagicIngredients { get; }

        public bool IsEmpty => Character == GuestCharacters.None;
    }
}
