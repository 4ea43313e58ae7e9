/*
 * Quest action config naming the machine type to unlock; the setter calls SetChanged only when a
 * different machine is chosen.
 */
using PatrolCafe.Config.Attributes;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Разблокировать аппарат")]
    public class ConfigQuestActionUnlockMachine : BaseConfigQuestAction
    {
        [SerializeField]
        private MachineTypes _machine;

        public MachineTypes Machine
        {
            get => _machine;
            set
            {
                if (value == _machine)
                    return;

                _machine = value;
                SetChanged();
            }
        }
    }
}
