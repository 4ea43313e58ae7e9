/*
 * Sound identifiers get their integer values partly from explicit assignments. Members between two
 * explicit values count up from the last one, so several numbers are never used.
 */
using UnityEngine;

namespace DRARITEC.Audio
{
    /// <summary>
    /// Generated sound enum. Not recommended to edit manually.
    /// </summary>
    public enum Sound
    {
        /// <summary>
        /// None is -1, so hint_appear_01 becomes 0 and the next four members take 1 to 5.
        /// </summary>
        None = -1,
        hint_appear_01,
        Tap,
        drink,
        eat,
        ClouseButton,
        ServiceFailureButton,
        /// <summary>
        /// This jumps to 8, so 6 and 7 are unused. DrinksFillUp then skips to 11 and DrinksLever to
        /// 13, and counting resumes from there, so WasteOfCoins lands on 33.
        /// </summary>
        SpawnProps = 8,
        DrinksFillUp=11,
        DrinksLever=13,
        FruitCutterLaserActive,
        FruitCutterScan,
        IngredientDrop,
        MixerWork,
        WaterFill,
        MagicButton,
        LevelUpGirl,
        WindowOpen,
        BakeryButton,
        BakeryStartWork,
        Bell,
        burn_01,
        ClothOnChar,
        FruitCutterLaserWork,
        Incision,
        Interaction,
        RewardSound,
        SpawnDish,
        StasReward,
        WasteOfCoins,
        DispenserDragAndDropCup=36,
        DispenserHitCup,
        Error,
        FreezerConveyor,
        FreezerEngulf,
        FreezerHoseDown,
        MagicDialingFlasks,
        MagicEssence,
        MixerLatch,
        GirlHappy=46,
        GirlWalk,
        Walk,
        BakeryInstruction=49,
        DispenserInstruction,
        DrinksInstruction=52,
        FreezerInstruction,
        FruitCutterInstruction,
        Hooray,
        MagicInstructionSphere1=57,
        MagicInstructionSphere2,
        MixerInstruction,
        NotBad,
        Try,
        Done=63,
        KeepItUp,
        WellDone,
        FreezerHoseUp=73,
        MixerStartWork,
        Combust,
        MagicGuest,
        MagicReward,
        MagicSnow,
        MagicWind,
        OpeningRoom,
        RoomUpgrade,
        CoinСounting,
        Correct,
        /// <summary>
        /// Counting up from FreezerHoseUp at 73 already puts Correct at 83, so this explicit 84
        /// equals the value SilentSound would get anyway.
        /// </summary>
        SilentSound = 84,
    }
}
