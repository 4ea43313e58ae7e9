/*
 * Shop settings: the quest id that opens the shop, the girls that can be unlocked and the machines
 * that can be bought.
 */
using System.Collections.Generic;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigPurchase : ScriptableObject
    {
        [SerializeField] private QuestIds _offerQuestId;
        [SerializeField] private List<Girls> _unlockableGirls;
        [SerializeField] private List<MachineTypes> _purchasableMachines;

        public ConfigPurchase()
        {
            _unlockableGirls = new List<Girls>();
        }

        /// <summary>
        /// QuestId that should appear to let you access the shop
        /// </summary>
        public QuestIds OfferQuestId
        {
            get => _offerQuestId;
            set => _offerQuestId = value;
        }

        /// <summary>
        /// Both list getters create and store an empty list when the field is null, so callers
        /// never receive null.
        /// </summary>
        public List<Girls> UnlockableGirls => _unlockableGirls ?? (_unlockableGirls = new List<Girls>());

        public List<MachineTypes> PurchasableMachines => _purchasableMachines ?? (_purchasableMachines = new List<MachineTypes>());
    }
}
