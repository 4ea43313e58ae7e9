/*
 * Pairs a water zone with the bar step it awards.
 */
namespace PatrolCafe.Machines.Drinks
{
	[System.Serializable]
	public class BarProgressStep
	{
		public DrinksWaterZone Zone;
		public int Step;
	}
}
