/*
 * Reports the scanner's world x position, which FruitCutterController compares with slice
 * positions.
 */
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitScanner : MonoBehaviour, IFruitScanner
	{
		public float Position
		{
			get
			{
				return transform.position.x;
			}
		}
	}
}
