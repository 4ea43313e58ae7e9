/*
 * Carries the girl whose new-girl window is opening, set once at construction.
 */
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class NewGirlWindowData : BaseWindowData
	{
		public NewGirlWindowData(Cafe.Girls.Girls girl)
		{
			Girl = girl;
		}
		
		public Cafe.Girls.Girls Girl { get; private set; }
	}
}
