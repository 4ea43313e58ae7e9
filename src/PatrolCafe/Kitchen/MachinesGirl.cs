/*
 * Serializable inspector entry that pairs a machine type with a girl.
 */
using System;
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Kitchen
{
	[Serializable]
	public class MachinesGirl
	{
		public MachineTypes Machine;
		public Girls Girl;
	}
}
