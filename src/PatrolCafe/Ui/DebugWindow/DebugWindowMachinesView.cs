/*
 * Debug toggle list for MachineTypes values, built from progress keys.
 */
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Ui.DebugWindow
{
	public class DebugWindowMachinesView : DebugWindowToggledView<MachineTypes>
	{
	}
}
