/*
 * Debug toggle list for Girls values, built from progress keys.
 */
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Ui.DebugWindow
{
	public class DebugWindowGirlsView : DebugWindowToggledView<Girls>
	{
	}
}
