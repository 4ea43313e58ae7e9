/*
 * Zenject factory creating an order from kitchen recipes and a float.
 */
using System.Collections.Generic;
using PatrolCafe.Orders;
using Zenject;

namespace PatrolCafe.TestMachines
{
	public class TestMachinesOrderFactory : Factory<List<IKitchenRecipe>, float, IOrder>
	{
		
	}
}
