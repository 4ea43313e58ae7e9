/*
 * Serializable ingredient record with an id, text keys, three icon sprites and a machine type.
 */
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config
{
    [System.Serializable]
    public class Ingredient
    {
        public IngredientId Id;
        public string Name;
        public string LocalizationKey;
        public string DeclensionLocKey;
        public Sprite Icon;
        public Sprite IconDisabled;
        public Sprite IconCooked;
        /// <summary>
        /// FormerlySerializedAs keeps values that older assets saved under the field name Machine
        /// when they load into MachineType.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAs("Machine")]
        public MachineTypes MachineType;

        public Ingredient(IngredientId id)
        {
            // Name defaults to the enum name of the id.
            Name = id.ToString();
            Id = id;
        }
    }
}
