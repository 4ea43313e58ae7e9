/*
 * Quest condition naming one machine type, stored as a serialized enum field with change tracking.
 */
using PatrolCafe.Config.Attributes;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Доступный аппарат")]
    public class ConfigQuestConditionMachineAvailable : BaseConfigQuestCondition
    {
        [SerializeField] private MachineTypes _machine;
        
        public MachineTypes Machine                           
        {                                              
            get { return _machine; }                 
            set                                        
            {                                          
                // Enum equality: assigning the current machine type again leaves the change flag
                // alone, so only a real edit calls SetChanged.
                if (value == _machine)                 
                    return;                            
                                                       
                _machine = value;                  
                SetChanged();                          
            }                                          
        }
    }
}
