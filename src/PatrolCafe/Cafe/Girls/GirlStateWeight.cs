/*
 * A girl state and its integer weight for picking her next action.
 */
using System;

namespace PatrolCafe.Cafe.Girls
{
	[Serializable]
	public class GirlStateWeight
	{
		public GirlStates State;
		public int Weight;
	}
}
