/*
 * Maps each saveable progress type to the storage key it is read from and written under;
 * ProgressReader and ProgressWriter both look their keys up here.
 */
using System;
using System.Collections.Generic;

namespace PatrolCafe.PlayerProgress
{
    public static class ProgressKeys
    {
        public static string GetKey<T>()
        {
            return GetKey(typeof(T));
        }
        
        public static string GetKey(Type type)
        {
            // A type with no entry throws KeyNotFoundException, so every new progress part needs a
            // row below.
            return Keys[type];
        }

        /// <summary>
        /// Changing a key string makes previously stored data unreachable: the reader finds nothing
        /// under the new key and returns a fresh instance.
        /// </summary>
        private static readonly Dictionary<Type, string> Keys = new Dictionary<Type, string>
        {
            {typeof(Money), "KeyProgressMoney"},
            {typeof(QuestsProgress), "KeyProgressQuests"},
            {typeof(GirlsProgress), "KeyGirlsOpened"},
            {typeof(MagicProgress), "KeyMagicStatus"},
            {typeof(MagicIngredientsProgress), "KeyProgressMagicIngredients"},
            {typeof(MagicItemsProgress), "KeyMagicItemsExist"},
            {typeof(RoomsProgress), "RoomsProgress"},
            {typeof(ClothesProgress), "ClothesProgress"},
            {typeof(MachinesProgress), "MachinesProgress"},
            {typeof(GameSettings), "GameSettings"},
            {typeof(DynamicTutorialsProgress), "DynamicTutorials"},
            {typeof(UserRaitingRequestProgress), "UserRaiting"},
        };
    }
}
