/*
 * Pairs a water zone with a band length in one serialized entry.
 */
namespace PatrolCafe.Machines.Drinks
{
	[System.Serializable]
	public class DrinksWaterLevel
	{
		public DrinksWaterZone Zone;
		public float Length;
	}
}
