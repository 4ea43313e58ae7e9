/*
 * Zenject factory that creates a FruitModel bound to a given FruitController.
 */
using Zenject;
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitModelFactory : Factory<FruitController, FruitModel>
	{

	}
}
