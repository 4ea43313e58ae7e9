/*
 * Settings for a quest tied to one guest character: the character, a spawn chance and chance step,
 * machine slots, a standard guest count and magic ingredient counts. It also holds four action
 * lists for stages around an order, besides the base quest's own. Magic ingredients live in a list
 * of id and count entries that grows on demand: reading or writing the count for an id not yet
 * listed appends a zero entry and marks the quest changed. Machine slots are read and written by
 * index through methods that check the index against the array length. Otherwise setters follow
 * the base pattern of calling SetChanged only on a real change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Attributes;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Квест персонажа")]
    public class ConfigQuestCharacterEating : BaseConfigQuest
    {
        [SerializeField]
        private GuestCharacters _character;

        [SerializeField]
        private Single _chanceOfSpawn;

        [SerializeField]
        private Single _chanceStep;

        /// <summary>
        /// Starts with two slots of default value; the array's length bounds the index methods
        /// below.
        /// </summary>
        [SerializeField]
        private MachineTypes[] _machines = new MachineTypes[2];

        [SerializeField]
        private Int32 _standardGuestsCount = 1;

        [SerializeField]
        private List<MagicIngredient> _magicIngredients;

        [SerializeField]
        private List<BaseConfigQuestAction> _inOrderActions;

        [SerializeField]
        private List<BaseConfigQuestAction> _actionsBeforeOrder;
        
        [SerializeField]
        private List<BaseConfigQuestAction> _actionsOnOrderShowing;
        
        [SerializeField]
        private List<BaseConfigQuestAction> _actionsBeforeStart;

        /// <summary>
        /// Returns the stored array itself, so writing its elements directly skips SetChanged;
        /// SetMachineByIndex marks the change.
        /// </summary>
        public MachineTypes[] Machines
        {
            get { return _machines; }
        }
        
        public GuestCharacters Character                     
        {                                              
            get { return _character; }                 
            set                                        
            {                                          
                if (value == _character)                 
                    return;                            
                                                       
                _character = value;                  
                SetChanged();                          
            }                                          
        }   
        
        public Int32 StandardGuestsCount                     
        {                                              
            get { return _standardGuestsCount; }                 
            set                                        
            {                                          
                if (value == _standardGuestsCount)                 
                    return;                            
                                                       
                _standardGuestsCount = value;                  
                SetChanged();                          
            }                                          
        }

        public Single ChanceStep                     
        {                                              
            get { return _chanceStep; }                 
            set                                        
            {                                          
                if (value == _chanceStep)                 
                    return;                            
                                                       
                _chanceStep = value;                  
                SetChanged();                          
            }                                          
        }

        /// <summary>
        /// True when any entry has a positive count; entries left at zero by lookups, or set
        /// negative, are ignored.
        /// </summary>
        public bool HasMagicIngredients
        {
            get { return MagicIngredientsCount != 0; }
        }

        public Int32 MagicIngredientsCount
        {
            // Counts entries, not units: entries with counts 0, 3 and 5 give 2.
            get { return MagicIngredients.Count(i => i.Count > 0); }
        }

        public List<MagicIngredient> MagicIngredients
        {
            get { return _magicIngredients ?? (_magicIngredients = new List<MagicIngredient>()); }
        }

        /// <summary>
        /// Not a pure read: an unknown id adds a zero-count entry and marks the quest changed
        /// before 0 is returned.
        /// </summary>
        public Int32 GetMagicIngredientCountById(IngredientId id)
        {
            return GetMagicIngredientById(id)
                .Count;
        }
        
        public void SetMachineByIndex(int index, MachineTypes machineType)
        {
            // With two slots, index 2 or higher is rejected with a log message and nothing is
            // written.
            if (Machines.Length <= index)
            {
                Debug.Log("Wrong machines index!");
                return;
            }

            Machines[index] = machineType;
            // Called even when the slot already held this machine type.
            SetChanged();
        }

        public MachineTypes GetMachineTypeByIndex(int index)
        {
            if (Machines.Length > index)
            {
                return Machines[index];
            }

            // An index at or past the array length logs a message and falls back to
            // MachineTypes.None.
            Debug.Log("Wrong machines index!");
            return MachineTypes.None;
        }

        public void SetMagicIngredientCountById(IngredientId id, Int32 count)
        {
            // Fetching the entry may already add it: setting a new id to 0 appends a zero entry,
            // marks the quest changed once, then returns early because the counts match.
            var ingredient = GetMagicIngredientById(id);
            if (ingredient.Count == count)
                return;

            // The entry is an object held in the list, so changing its Count updates the stored
            // data.
            ingredient.Count = count;
            SetChanged();
        }
        
        public List<BaseConfigQuestAction> ActionsBeforeOrder
        {
            get { return _actionsBeforeOrder ?? (_actionsBeforeOrder = new List<BaseConfigQuestAction>()); }
            set
            {
                if (ReferenceEquals(value, _actionsBeforeOrder))
                    return;

                _actionsBeforeOrder = value;
                SetChanged();
            }
        }

        public List<BaseConfigQuestAction> ActionsOnOrderShowing
        {
            // Only this list is filled through its setter, so its first read marks the quest
            // changed; the other three lists assign the field directly and do not.
            get { return _actionsOnOrderShowing ?? (ActionsOnOrderShowing = new List<BaseConfigQuestAction>()); }
            set
            {
                if (ReferenceEquals(value, _actionsOnOrderShowing))
                    return;

                _actionsOnOrderShowing = value;
                SetChanged();
            }
        }
        
        public List<BaseConfigQuestAction> ActionsBeforeStart
        {
            get { return _actionsBeforeStart ?? (_actionsBeforeStart = new List<BaseConfigQuestAction>()); }
            set
            {
                if (ReferenceEquals(value, _actionsBeforeStart))
                    return;

                _actionsBeforeStart = value;
                SetChanged();
            }
        }

        public List<BaseConfigQuestAction> InOrderActions
        {
            get { return _inOrderActions ?? (_inOrderActions = new List<BaseConfigQuestAction>()); }
            set
            {
                if (ReferenceEquals(value, _inOrderActions))
                    return;

                _inOrderActions = value;
                SetChanged();
            }
        }

        private MagicIngredient GetMagicIngredientById(IngredientId id)
        {
            // Takes the first entry with the id; on a miss a new zero-count entry is appended and
            // SetChanged is called.
            var magicIngredient = MagicIngredients.FirstOrDefault(i => i.IngredientId == id);
            if (magicIngredient == null)
            {
                magicIngredient = new MagicIngredient(id, 0);
                MagicIngredients.Add(magicIngredient);
                SetChanged();
            }

            return magicIngredient;
        }
    }
}
