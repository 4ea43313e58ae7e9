/*
 * Zenject factory that creates a FruitController for a given FruitView.
 */
using Zenject;
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitControllerFactory : Factory<FruitView, FruitController>
	{

	}
}
