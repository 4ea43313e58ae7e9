/*
 * Unlocks, once the full version is bought, the machines that the current guest's order needs but
 * that are still locked and listed as purchasable. Update does nothing without a guest. It
 * computes and caches the machine list, then stops for good after either finding nothing to unlock
 * or unlocking everything; until the purchase is seen, it keeps checking every frame.
 */
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using UnityEngine;

namespace PatrolCafe.Machines
{
	public class PurchaseMachineUnlocker : IModel
	{
		private readonly IMachinesProgress _machinesProgress;
		private readonly ConfigPurchase _configPurchase;
		private readonly IGuestsModel _guestsModel;
		private readonly IPurchaseInfoProvider _purchaseInfoProvider;
		private readonly ConfigIngredients _configIngredients;
		
		private bool _isCompleted;
		private bool _isFullVersionPurchased;
		private MachineTypes[] _purchasableMachinesInOrder;
		
		public PurchaseMachineUnlocker(IMachinesProgress machinesProgress, ConfigPurchase configPurchase, IGuestsModel guestsModel
			, IPurchaseInfoProvider purchaseInfoProvider, ConfigIngredients configIngredients)
		{
			_machinesProgress = machinesProgress;
			_configPurchase = configPurchase;
			_guestsModel = guestsModel;
			_purchaseInfoProvider = purchaseInfoProvider;
			_configIngredients = configIngredients;
		}
		
		private IGuest GuestCharacter { get { return _guestsModel.GuestCharacter; } }
		private bool IsFullVersionPurchased
		{
			// Caches only a true result: after the provider reports a purchase it is not queried
			// again, while false is re-queried on each call.
			get { return _isFullVersionPurchased ? true : _isFullVersionPurchased = _purchaseInfoProvider.IsFullVersionPurchased; }
		}

		public MachineTypes[] PurchasableMachinesInOrder
		{
			get
			{
				if(_purchasableMachinesInOrder == null)
				{
					// Maps recipes to ingredient ids, then to ingredient configs, then to distinct
					// machine types.
					var guestRecipes = GuestCharacter.Order.KitchenRecipes.Select(kr => kr.Recipe);
					var neededGuestIngredientIds = guestRecipes.SelectMany(r => r.IngredientsOfRecipe);
					var neededGuestInregients = neededGuestIngredientIds.Select(iId => _configIngredients.GetIngredientById(iId));
					var neededGuestMachines = neededGuestInregients.Select(i => i.MachineType).Distinct();
					
					// Computed on first access and kept, so a later change of guest or unlock does
					// not refresh it.
					_purchasableMachinesInOrder = neededGuestMachines.Where(m => !_machinesProgress.IsUnlocked(m) && _configPurchase.PurchasableMachines.Contains(m)).ToArray();
				}
				
				return _purchasableMachinesInOrder;
			}
		}
		
		public void Update()
		{
			if(_isCompleted)
				return;

			// A missing guest logs a warning every frame and leaves the unlocker unfinished.
			if(GuestCharacter == null)
			{
				Debug.LogWarning("PurchaseMachineUnlocker can't work without guest character.");
				
				return;
			}
			
			if(!PurchasableMachinesInOrder.Any())
			{
				_isCompleted = true;
				
				return;
			}
			
			if(!IsFullVersionPurchased)
				return;

			// Unlocks in order of each machine's first appearance in the guest's recipes.
			foreach(MachineTypes machineType in PurchasableMachinesInOrder)
				_machinesProgress.Unlock(machineType);
			
			_isCompleted = true;
		}
		public void LateUpdate()
		{
		}
	}
}
